/// <summary>
/// Lists how a target behaves: static, moving or flying.
/// </summary>
public enum TargetBehavior{
	Static,
	Moving,
	Flying
}
