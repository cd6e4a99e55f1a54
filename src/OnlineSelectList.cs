/*
 * Shows one selectable eraser entry. SetImage stores an index, draws that entry's thumbnail from
 * one of two sprite collections, and shows or hides a colour icon based on the save data; GetIndex
 * returns the stored index.
 */
using UnityEngine;

public class OnlineSelectList : MonoBehaviour
{
    public int index;

    [SerializeField]
    private tk2dSprite      sprite;
    [SerializeField]
    private GameObject      colorIcon;

    [SerializeField]
    public tk2dSpriteCollectionData thumbnailSpriteCollection_0;  // 1〜160
    [SerializeField]
    public tk2dSpriteCollectionData thumbnailSpriteCollection_1;  // 161〜

    /// <summary>
    /// The index is stored before the range check, so an out-of-range value still becomes the
    /// GetIndex result while the sprite and icon keep their old state. Indices above 160 draw from
    /// the second collection (e.g. 161), all others from the first.
    /// </summary>
    public void SetImage(int _index)
    {
        index = _index;
        if(OnlineEraserSetting.EraserTable.Length <= _index) return;

        // ジャンル（番号）によって消しゴムのスプライトファイルが前期と後期で分かれている
        if (index > 160)
        {
            sprite.SetSprite(thumbnailSpriteCollection_1, OnlineEraserSetting.EraserTable[index].image_name[0]);
        }
        else
        {
            sprite.SetSprite(thumbnailSpriteCollection_0, OnlineEraserSetting.EraserTable[index].image_name[0]);
        }

        // 第2弾の色対応か？
        if (GameSaveData.IsEraserUnlock(_index, GameSaveData.ERASER_COLOR_TYPE.COLOR1))
        {
            colorIcon.SetActive(true);
        }
        else
        {
            colorIcon.SetActive(false);
        }
    }

    public int GetIndex() { return index; }
}
