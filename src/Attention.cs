/*
 * Shows a sprite under this object and loops a bounce on it: Init creates the sprite and starts a
 * coroutine that moves it up and back along local Y. The object itself stays at the given
 * position. Before Init, the other methods do nothing and report it as hidden.
 */
using UnityEngine;
using System.Collections;

public class Attention : MonoBehaviour
{
    UISprite	mSprite = null;
    GameObject	mSpriteGO = null;
    
    void Start ()
    {
    }

    void Update ()
    {
    }

    public void Init( float scale, int depth, Vector3 pos, BIJImage atlas, string spriteKey )
    {
        mSprite = Util.CreateSprite( "Attention", gameObject, atlas );
        // The bottom pivot makes the bounce rise from the sprite's base.
        Util.SetSpriteInfo( mSprite, spriteKey, depth, Vector3.zero, new Vector3( scale, scale, 1.0f ), false, UIWidget.Pivot.Bottom );
        StartCoroutine( UpdateAttention() );
        transform.localPosition = pos;
        mSpriteGO = mSprite.gameObject;
    }

    protected IEnumerator UpdateAttention()
    {
        float angle;
        while (true)
        {
            angle = 0.0f;
            while (angle < 180.0f)
            {
                // At 450 degrees per second, the half arc takes 0.4 seconds and peaks 30 units up.
                angle += (Time.deltaTime * 450.0f);
                // Clamping to 180 lands the last frame on sine zero, so the sprite returns exactly
                // to its base.
                if (180.0f < angle) angle = 180.0f;
                float y = Mathf.Sin( angle * Mathf.Deg2Rad ) * 30.0f;
                mSprite.transform.localPosition = new Vector3( 0.0f, y, 0.0f );
                yield return 0;
            }

            angle = 0.0f;
            while (angle < 180.0f)
            {
                // The second, quicker rebound lasts about 0.22 seconds and peaks 10 units up.
                angle += Time.deltaTime * 810.0f;
                if (180.0f < angle) angle = 180.0f;
                float y = Mathf.Sin(angle * Mathf.Deg2Rad) * 10.0f;
                mSprite.transform.localPosition = new Vector3(0.0f, y, 0.0f);
                yield return 0;
            }

            yield return new WaitForSeconds( 1.5f );
        }
    }

    /// <summary>
    /// アテンションの表示制御
    /// </summary>
    public void SetAttentionEnable( bool enable )
    {
        if( mSprite != null )
        {
            NGUITools.SetActive( mSpriteGO, enable );
        }
    }

    /// <summary>
    /// アテンションの表示中かどうか
    /// </summary>
    public bool GetAttentionActiveSelf()
    {
        bool ret = false;

        if( mSprite != null )
        {
            ret = mSpriteGO.activeSelf;
        }

        return ret;
    }
}
