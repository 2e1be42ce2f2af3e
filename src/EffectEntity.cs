/*
 * Runs one effect as a script of commands. The constructor copies an EffectData's command list,
 * and each Update in DO starts the next command by asking EffectManager to run the matching
 * coroutine. A coroutine can set the task-wait flag to hold the script until it clears the flag
 * again. When the list runs out, or a command has no program, the entity moves to END. The next
 * END update marks it inactive and queues it for removal; Cancel reaches END after a half-second
 * delay.
 */
using UnityEngine;
using System;

public class EffectEntity
{

    /// <summary>
    /// DO runs commands, CANCEL waits out the cancel delay, and END hands the entity back to the
    /// manager. WAIT is the idle state the entity starts in and settles in after END.
    /// </summary>
    public enum STATE
    {
        DO,
        END,
        CANCEL,

        WAIT
    }

    public String Name
    {
        get;
        protected set;
    }
    /// <summary>
    /// While true, Update does not move on to the next command. CommandWaitTime sets it on its
    /// first step and clears it when its time is up.
    /// </summary>
    protected bool mIsTaskWait;
    public EffectCommand CurrentCommand
    {
        get;
        protected set;
    }

    public EffectCommand PrevCommand
    {
        get;
        protected set;
    }

    public EffectData OriginalData;
    public EffectCommand[] PlayCommandList;
   
    private EffectManager mManager;

    private StatusManager<STATE> mState = new StatusManager<STATE>(STATE.WAIT);
    public bool IsActive
    {
        get;
        protected set;
    }

    public GameObject Parent;
    public Vector3 OffsetPosition;

    /// <summary>
    /// Index into PlayCommandList of the next command to run; reaching Length ends the effect.
    /// </summary>
    protected int mCurrentIndex;

    public EffectEntity(EffectManager a_manager, EffectData a_original, GameObject a_parent, Vector3 a_offset)
    {
        mCurrentIndex = 0;
        SetTaskWaitFlg(false);

        this.mManager = a_manager;

        this.CurrentCommand = null;
        this.PrevCommand = null;

        this.OriginalData = a_original;
        Name = a_original.Name;
        Parent = a_parent;
        OffsetPosition = a_offset;

        // The entity fills its own array with Clone() results instead of reusing the EffectData's
        // array.
        PlayCommandList = new EffectCommand[a_original.CommandList.Length];
        for (int i = 0; i < a_original.CommandList.Length; i++)
        {
            PlayCommandList[i] = a_original.CommandList[i].Clone();
        }

        IsActive = true;
        mState.Reset(STATE.DO, true);
    }

    private float mCancelTimer;
    public virtual void Update(float a_delta)
    {
        switch (mState.GetStatus())
        {
            case STATE.DO:
                // StartCoroutine runs a coroutine up to its first yield at once, so WAIT_TIME sets
                // the flag inside Do before the index moves on. With BG_IN, WAIT_TIME, BG_OUT:
                // frame 1 starts BG_IN and frame 2 starts the wait. BG_OUT starts once the wait
                // clears, and a later frame finds index 3 equal to Length and ends.
                if (!mIsTaskWait)
                {
                    if (CurrentCommand != null)
                    {
                        PrevCommand = CurrentCommand;
                    }
                    Do(a_delta);
                    mCurrentIndex++;
                }
                else
                {
                    UpdateCommand(a_delta);
                }
                break;
            case STATE.END:

                IsActive = false;

                // Removal is only queued; the manager takes the entity out of its list after its
                // own update loop.
                this.mManager.RemoveEffect(this);

                mState.Reset(STATE.WAIT, true);
                break;
            case STATE.CANCEL:
                if (mState.IsChanged())
                {
                    // Arms a 0.5-second delay when IsChanged reports the switch to CANCEL; later
                    // frames count it down by the delta.
                    mCancelTimer = 0.5f;

                }

                if (mCancelTimer > 0.0f)
                {
                    mCancelTimer -= a_delta;
                    if (mCancelTimer <= 0.0f)
                    {
                        mState.Change(STATE.END);
                    }
                }
                break;
        }

        mState.Update();
    }


    private void Do(float a_delta)
    {
        if (PlayCommandList.Length <= mCurrentIndex)
        {
            mState.Change(STATE.END);
            return;
        }

        EffectCommand current = PlayCommandList[mCurrentIndex];

        this.CurrentCommand = current;
        switch ((EffectCommandEnum.COMMAND)current.Index)
        {
            case EffectCommandEnum.COMMAND.BG_IN:
                mManager.RunProgram("BGIn", this);
                break;
            case EffectCommandEnum.COMMAND.BG_OUT:
                mManager.RunProgram("BGOut", this);
                break;

            case EffectCommandEnum.COMMAND.WAIT_TIME:
                mManager.RunProgram("WaitTime", this);
                break;
            case EffectCommandEnum.COMMAND.WAIT_ANIME:
                mManager.RunProgram("WaitAnime", this);
                break;
            case EffectCommandEnum.COMMAND.ANIME:
                mManager.RunProgram("Anime", this);
                break;
            case EffectCommandEnum.COMMAND.PROGRAM:
                String name = current.Parameter[0];
                if (mManager.ProgramDict.ContainsKey(name))
                {
                    mManager.RunProgram(name, this);
                }
                else
                {
                    JALTAROLog.E("No Implementation Effect Entity : " + name);
                    mState.Change(STATE.END);
                }
                break;
            default:
                mState.Change(STATE.END);
                break;
        }
    }


    private void UpdateCommand(float a_delta)
    {
        
    }

    public void SetParam()
    {

    }

    public void SetTaskWaitFlg(bool a_flg)
    {
        mIsTaskWait = a_flg;
    }


    public void Cancel(String a_name = "")
    {

        // Only a running effect can be cancelled. A null or empty name matches any effect;
        // otherwise only the one with that Name.
        if (mState.GetStatus() != STATE.DO)
        {
            return;
        }
        if (String.IsNullOrEmpty(a_name) || a_name == this.Name)
        {
            mState.Reset(STATE.CANCEL, true);
        }
    }
}
