/*
 * Shows a point-award cut-in that eases in to the horizontal screen centre, holds there, then
 * eases out to the left and is destroyed. ShowCutIn creates the object and queues both tweens.
 * Update watches the single live instance in mCutInObj and removes it once it reaches the exit
 * position.
 */
using UnityEngine;

public class CutInManager : SingletonCustom<CutInManager>
{
    public PointAddDialog mPointAddObject;

    private PointAddDialog mCutInObj;

    // Start is called before the first frame update
    void Start()
    {
        // Places the manager 1200 units right of centre and 178 above. Cut-ins are instantiated
        // from the prefab without a position, so they keep the prefab's own position rather than
        // this one.
        transform.position = new Vector3(
            GlobalCameraManager.Instance.GetWidth() / 2.0f + 1200.0f,
            GlobalCameraManager.Instance.GetHeight() / 2.0f + 178.0f,
            120.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (mCutInObj != null)
        {
            // This threshold matches the exit tween's target. For example, a width of 1920 gives a
            // centre of 960 and an exit x of -240.
            if (mCutInObj.transform.position.x <= GlobalCameraManager.Instance.GetWidth() / 2.0f - 1200.0f)
            {
                Destroy(mCutInObj.gameObject);
            }
        }
    }

    public void ShowCutIn(int _value = 100)
    {
        // Only one cut-in exists at a time, so a new call removes the previous one first.
        if (mCutInObj != null)
        {
            Destroy(mCutInObj.gameObject);
        }

        mCutInObj = Instantiate(mPointAddObject);
        mCutInObj.SetPoint(_value);

        iTween.MoveTo(mCutInObj.gameObject, iTween.Hash(
            iTween.PARAM_LIST.X,
            GlobalCameraManager.Instance.GetWidth() / 2.0f,
            iTween.PARAM_LIST.TIME,
            1.0f,
            iTween.PARAM_LIST.EASE_TYPE,
            iTween.EaseType.easeOutBack));
        // The 1.75 s delay starts this tween after the 1 s entry plus a 0.75 s hold at centre.
        iTween.MoveTo(mCutInObj.gameObject, iTween.Hash(
            iTween.PARAM_LIST.X,
            GlobalCameraManager.Instance.GetWidth() / 2.0f - 1200.0f,
            iTween.PARAM_LIST.TIME,
            1.0f,
            iTween.PARAM_LIST.EASE_TYPE,
            iTween.EaseType.easeInBack,
            iTween.PARAM_LIST.DELAY,
            1.75f));
    }
}
