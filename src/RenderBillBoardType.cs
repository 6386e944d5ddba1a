/// <summary>
/// Lists three billboard rendering types: normal, horizontal and vertical.
/// </summary>
public enum RenderBillBoardType {
	Normal,
	Horizontal,
	Vertical
}
