using System.Collections.Generic;

/// <summary>
/// The shop item IDs that are on sale on the web.
/// </summary>
public class WebSale
{
	public List<int> DetailList = new List<int>();
}
