using UnityEngine;

namespace TordeRel
{
    /// <summary>
    /// Shows tooltips of type TTooltip for tips of type TTip.
    /// </summary>
    public class TooltipWidget<TTip, TTooltip> : MonoBehaviour
    {
    }
}
