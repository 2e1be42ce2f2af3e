/*
 * Keeps the loaded effect definitions and updates the live EffectEntity objects each frame,
 * running their commands as coroutines. LoadFile fills EffectDataDict from a binary stream, and
 * AddEffect builds an entity from a named definition. Each entity's Update calls RunProgram to
 * start the coroutine for its current command. Entities queue themselves through RemoveEffect, and
 * Update drops them after its loop. The background and skip button built by CommandBGIn are shared
 * fields that CommandBGOut animates out and destroys.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EffectManager : MonoBehaviour
{
    public delegate IEnumerator EffectProgram(EffectEntity a_entity);

    private GameMain mGame;

    private Camera mCamera;
    private UIAnchor mAnchorCenter;

    /// <summary>
    /// Filled in Start with program coroutines. RunProgram indexes it directly, so a name never
    /// added throws KeyNotFoundException.
    /// </summary>
    public Dictionary<string, EffectProgram> ProgramDict = new Dictionary<string, EffectProgram>();

    private int mBaseDepth = 30;

    public Dictionary<string, EffectData> EffectDataDict = new Dictionary<string, EffectData>();

    private List<EffectEntity> mEffectList = new List<EffectEntity>();

    /// <summary>
    /// Entities waiting to leave mEffectList, kept apart so the list is not changed while Update
    /// iterates it.
    /// </summary>
    private List<EffectEntity> mRemoveEffectList = new List<EffectEntity>();


    private UIButton mSkipButton;

    private JALTAROImage mAtlas;

    private UIFont mFont;

    private UISprite mBG;

	private void Start()
	{
        mGame = SingletonMonoBehaviour<GameMain>.Instance;

        Camera camera = GameObject.Find("Camera").GetComponent<Camera>();
        mAnchorCenter = Util.CreateAnchor("EffectAnchorCenter", camera.gameObject, UIAnchor.Side.Bottom, camera);
        mCamera = camera;

        mFont = GameMain.LoadFont();
        mAtlas = ResourceManager.LoadImage("EFFECT").Image;


        ProgramDict.Add("Program", this.CommandProgram);
        ProgramDict.Add("BGIn", this.CommandBGIn);
        ProgramDict.Add("BGOut", this.CommandBGOut);
        ProgramDict.Add("WaitTime", this.CommandWaitTime);
        ProgramDict.Add("WaitAnime", this.CommandWaitAnime);
        ProgramDict.Add("Anime", this.CommandAnime);
	}

    private void Update()
    {
        float delta = Time.deltaTime;

        for (int i = 0; i < mEffectList.Count; i++)
        {
            // An entity turns inactive on its END update, the same update in which it queues
            // itself for removal.
            if (mEffectList[i].IsActive)
            {
                mEffectList[i].Update(delta);
            }
        }

        if (mRemoveEffectList.Count > 0)
        {
            for (int i = 0; i < mRemoveEffectList.Count; i++)
            {
                mEffectList.Remove(mRemoveEffectList[i]);
            }
            mRemoveEffectList.Clear();
        }
    }

    public IEnumerator LoadFile(JALTAROBinaryReader stream)
    {
        // Stream layout is a short count, a UTF prefix, then that many EffectData records. Each
        // key is the prefix plus the record's Name; null records are skipped, and a key already
        // present keeps its first data.
        int load_count = stream.ReadShort();
        String prefix = stream.ReadUTF();
        for (int i = 0; i < load_count; i++)
        {
            EffectData newData = EffectData.Deserialize(stream);
            if (newData != null)
            {
                String name = prefix + newData.Name;
                if (!EffectDataDict.ContainsKey(name))
                {
                    EffectDataDict.Add(name, newData);
                }
            }
        }
        yield return null;
    }

    public void LoadEffectData(String a_filename)
    {
        ResourceManager.LoadBinaryFile(a_filename, LoadFile);
    }

    public void AddEffect(string a_name)
    {
        this.AddEffect(a_name, null, Vector3.zero);
    }

    public void AddEffect(string a_name, GameObject a_parent, Vector3 a_offset)
    {
        EffectData newData;
        // An unknown name only writes a debug log and creates no entity.
        if (EffectDataDict.TryGetValue(a_name, out newData))
        {
            EffectEntity newEntity = new EffectEntity(this, newData, a_parent, a_offset);
            mEffectList.Add(newEntity);
        }
        else
        {
            JALTAROLog.D("No Registered Effect : " + a_name);
        }
        
    }

    public void RemoveEffect(EffectEntity a_remove)
    {
        if (!mRemoveEffectList.Contains(a_remove))
        {
            mRemoveEffectList.Add(a_remove);
        }
    }

    public void OnSkipPushed()
    {
        for (int i = 0; i < mEffectList.Count; i++)
        {
            // Cancel itself ignores entities that are not in DO.
            mEffectList[i].Cancel(String.Empty);
        }
    }


    public void RunProgram(String a_name, EffectEntity a_entity)
    {
        StartCoroutine(ProgramDict[a_name](a_entity));
    }

    public IEnumerator CommandBGIn(EffectEntity a_entity)
    {
        this.mBG = Util.CreateSprite("BG", this.mAnchorCenter.gameObject, this.mAtlas);
        Util.SetSpriteInfo(this.mBG, "1", this.mBaseDepth + 10, Vector3.zero, Vector3.one, false);
        this.mBG.pivot = UIWidget.Pivot.Bottom;

        this.mSkipButton = Util.CreateJellyImageButton("SkipButton", this.mAnchorCenter.gameObject, this.mAtlas);
        Util.SetImageButtonInfo(mSkipButton, "1", "1", "1", this.mBaseDepth + 11, Vector3.zero, Vector3.one);
        Util.AddImageButtonMessage(this.mSkipButton, this, "OnSkipPushed", UIButtonMessage.Trigger.OnClick);


        // The angle runs from 0 to 90 degrees at 180 per second, so the slide takes half a second.
        // The background's y is -180*(1-sin(angle)): -180 at the start, -90 at 30 degrees, 0 at
        // the end. The skip button moves by half that and stops at (-100, 40).
        float angle = 0.0f;
        while(angle < 90.0f)
        {
            angle += (Time.deltaTime * 180.0f);
            if(angle > 90.0f)
            {
                angle = 90.0f;
            }

            float addY = -180.0f * (1.0f -Mathf.Sin(angle * Mathf.Deg2Rad));
            this.mBG.transform.localPosition = new Vector3(0, addY, 0);

            addY = -90.0f * (1.0f -Mathf.Sin(angle * Mathf.Deg2Rad));
            this.mSkipButton.transform.localPosition = new Vector3(-100.0f, 40.0f + addY, 0);

            yield return 0;
        }

        yield return null;
    }
    public IEnumerator CommandBGOut(EffectEntity a_entity)
    {
        // Both objects are created together in CommandBGIn and cleared together below, so the
        // button is set whenever mBG is.
        if (this.mBG != null)
        {
            // Mirrors the slide in, from 90 down to 0 degrees over half a second. The fields are
            // then nulled, so a later BG_IN can build both objects again.
            float angle = 90.0f;
            while (angle > 0.0f)
            {
                angle -= (Time.deltaTime * 180.0f);
                if (angle < 0.0f)
                {
                    angle = 0.0f;
                }

                float addY = -180.0f * (1.0f - Mathf.Sin(angle * Mathf.Deg2Rad));
                this.mBG.transform.localPosition = new Vector3(0, addY, 0);

                addY = -90.0f * (1.0f - Mathf.Sin(angle * Mathf.Deg2Rad));
                this.mSkipButton.transform.localPosition = new Vector3(-100.0f, 40.0f + addY, 0);

                yield return 0;
            }

            Destroy(this.mBG.gameObject);
            Destroy(this.mSkipButton.gameObject);
            this.mBG = null;
            this.mSkipButton = null;
        }

        yield return null;
    }

    public IEnumerator CommandWaitTime(EffectEntity a_entity)
    {
        // Set before the first yield, so the entity sees the wait in the same frame that started
        // the command.
        a_entity.SetTaskWaitFlg(true);

        // Parameter[0] is in seconds, written with a '.' whatever the culture. float.Parse throws
        // on text that is not a number.
        float time = float.Parse(a_entity.CurrentCommand.Parameter[0], System.Globalization.CultureInfo.InvariantCulture);
        // With 0.5 seconds and 0.2-second frames this runs three frames; the entity's next Update
        // after the flag clears moves on.
        while (time > 0.0f)
        {
            time -= Time.deltaTime;

            yield return 0;
        }
        a_entity.SetTaskWaitFlg(false);
        yield return null;
    }

    public IEnumerator CommandWaitAnime(EffectEntity a_entity)
    {
        yield return null;
    }

    public IEnumerator CommandAnime(EffectEntity a_entity)
    {
        yield return null;
    }

    public IEnumerator CommandProgram(EffectEntity a_entity)
    {
        yield return null;
    }
}
