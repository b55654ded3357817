/// <summary>
/// Five link kinds, numbered from zero in order, with Road first.
/// </summary>
public enum BridgeLinkType {
	Road,
	Wood,
	Steel,
	Rope,
	Cable
}
