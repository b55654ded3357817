/*
 * Specializes the generic tooltip widget for BridgeTooltip and its Tip type.
 */
using System;
using UnityEngine;
using ProtoBuf;

using TordeRel;
using Random = UnityEngine.Random;

[AddComponentMenu("TordeRel/Bridge/GUI/BridgeTooltipWidget")]
public class BridgeTooltipWidget : TooltipWidget<BridgeTooltip.Tip, BridgeTooltip> {
}
