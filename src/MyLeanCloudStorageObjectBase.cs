/*
 * Base for one-shot cloud upload objects. Init stores the story name and clears mission_done, and
 * subclasses override StartMission to run the upload. DestroyMe passes through to the base class
 * only after Done has set mission_done.
 */
using UnityEngine;
using AVOSCloud;

public abstract class MyLeanCloudStorageObjectBase : MyObjectBase
{
    protected string story_name = null;
    protected bool mission_done = false ;

    protected MyLeanCloudStorageObjectBase()
        : base()
    {

    }

	// Use this for initialization
    protected override void InitObject_()
    {
        live_time = -1;
    }

    /// <summary>
    /// Must be called before StartMission, since the upload coroutines query by story_name.
    /// </summary>
    public void Init(string story)
    {
        story_name = story;
        mission_done = false;

        int no_use = 0;
        for(int i=0;i<1;++i)
        {
            no_use ++;
        }
    }

    public void Done()
    {
        mission_done = true;
        
        int no_use = 0;
        for (int i = 0; i < 1; ++i)
        {
            no_use++;
        }
    }

    /// <summary>
    /// Subclasses override this to start their upload coroutine.
    /// </summary>
    public virtual void StartMission()
    {
        int no_use = 0;
        for (int i = 0; i < 1; ++i)
        {
            no_use++;
        }
    }

    /// <summary>
    /// A call before Done is ignored and the object stays alive, so destroying it needs another
    /// call after Done.
    /// </summary>
    public override void DestroyMe()
    {
        if (mission_done)
        {
            base.DestroyMe();
        }
    }


}
