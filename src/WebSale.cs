using System.Collections.Generic;

/// <summary>
/// Web で販売中のショップアイテムID
/// </summary>
public class WebSale
{
	public List<int> DetailList = new List<int>();
}
