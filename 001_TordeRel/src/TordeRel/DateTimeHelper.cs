/*
 * Builds a "yyyy-MM-dd HH:mm:ssZ" style string by appending each DateTime field to a
 * StringBuilder. Fields are read as they are, with no time-zone conversion, and 'Z' is appended
 * whatever the value's Kind.
 */
namespace TordeRel
{
    using System;
    using System.Text;
    using UnityEngine;

    // faster method of getting values for SortableUtcDateTimeString than using String.format
    public static class DateTimeHelper
    {
        public static string ToSortableUtcStringFast(this DateTime dateTime)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(dateTime.Year).Append('-');

            // Each field below 10 gets a leading zero, so March becomes "03"; the year is never
            // padded, so year 999 gives "999".
            if(dateTime.Month < 10) sb.Append('0');
            sb.Append(dateTime.Month).Append('-');

            if(dateTime.Day < 10) sb.Append('0');
            sb.Append(dateTime.Day).Append(' ');

            if(dateTime.Hour < 10) sb.Append('0');
            sb.Append(dateTime.Hour).Append(':');

            if(dateTime.Minute < 10) sb.Append('0');
            sb.Append(dateTime.Minute).Append(':');

            if(dateTime.Second < 10) sb.Append('0');
            sb.Append(dateTime.Second).Append('Z');

            return sb.ToString();
        }
    }
}
