// Stand-in for the maker's shared framework image: the handle of one atlas, known by both of its names.
global using BIJImage = JALTAROImage;

public class JALTAROImage
{
	public JALTAROImage(string name)
	{
		Name = name;
		Atlas = new UIAtlas(name);
	}

	public string Name { get; private set; }
	public UIAtlas Atlas { get; private set; }
}
