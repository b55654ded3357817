/*
 * Counts bridge links per type, starting with every enum value keyed at zero.
 */
using System;
using System.Collections.Generic;

public class BridgeLinkCounter : Dictionary<BridgeLinkType, int> {
	public BridgeLinkCounter() {
		SetZero();
	}

	/// <summary>
	/// Resets existing counts and adds missing keys, so indexer reads never throw.
	/// </summary>
	public void SetZero() {
		foreach (BridgeLinkType type in Enum.GetValues(typeof(BridgeLinkType)))
			this[type] = 0;
	}
}
