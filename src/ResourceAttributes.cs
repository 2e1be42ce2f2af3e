/*
 * Two attribute types that describe an animation or a sound resource: its kind, name, optional
 * location and a preload flag. The animation attribute also carries an optional subkind. Values
 * are fixed by the constructor and exposed through read-only properties.
 */
using UnityEngine;

public class EAnimeAttribute : System.Attribute
{
    private Res.ANIMATION_KIND	mKind;
    private string		mSubKind;
    private string		mLocation;
    private string		mName;
    private bool		mPreload;

    /// <summary>
    /// The shorter constructors chain to the five-argument one, passing null for subkind and
    /// location and false for preload unless given.
    /// </summary>
    public	EAnimeAttribute(Res.ANIMATION_KIND kind, string name) : this(kind, name, null, null, false)
    {
    }

    public EAnimeAttribute(Res.ANIMATION_KIND kind, string name, string subkind) : this(kind, name, subkind, null, false)
    {
    }

    public	EAnimeAttribute(Res.ANIMATION_KIND kind, string name, bool preload) : this(kind, name, null, null, preload)
    {
    }

    public EAnimeAttribute(Res.ANIMATION_KIND kind, string name, string subkind, string location, bool preload)
    {
        mKind     = kind;
        mSubKind  = subkind;
        mName     = name;
        mLocation = location;
        mPreload  = preload;
    }

    public Res.ANIMATION_KIND	Kind
    {
        get { return mKind; }
    }
    public string Name
    {
        get { return mName; }
    }

    public string SubKind
    {
        get { return mSubKind; }
    }

    public string Location
    {
        get { return mLocation; }
    }

    public bool Preload
    {
        get { return mPreload; }
    }
}

public class ESoundAttribute : System.Attribute
{
    private Res.SOUND_KIND	mKind;
    private string		mLocation;
    private string		mName;
    private bool		mPreload;

    /// <summary>
    /// Chains to the four-argument constructor with a null location.
    /// </summary>
    public ESoundAttribute(Res.SOUND_KIND kind, string name, bool preload) : this(kind, name, null, preload)
    {
    }

    /// <summary>
    /// Sets the same defaults as the chained form would: no location and no preload.
    /// </summary>
    public	ESoundAttribute(Res.SOUND_KIND kind, string name)
    {
        mKind     = kind;
        mName     = name;
        mLocation = null;
        mPreload  = false;
    }

    public	ESoundAttribute(Res.SOUND_KIND kind, string name, string location, bool preload)
    {
        mKind     = kind;
        mName     = name;
        mLocation = location;
        mPreload  = preload;
    }

    public Res.SOUND_KIND	Kind
    {
        get { return mKind; }
    }
    public string Name
    {
        get { return mName; }
    }

    public string Location
    {
        get { return mLocation; }
    }

    public bool Preload
    {
        get { return mPreload; }
    }

}
