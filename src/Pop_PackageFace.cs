/*
 * Shows one face item of the backpack: an icon chosen from the item id, the name from the face
 * table, and the in-use marker, which is always switched on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_PackageFace : MonoBehaviour
{

    public Image image_itemIcon;
    public Text text_itemName;
    public Text text_itemInfo;
    public Image image_using;

    private PackageFaceInfo packageFaceInfo;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateFace(PackageFaceInfo _data)
    {
        packageFaceInfo = _data;

        AllItemFacesData face = ToolFunc.searchFace(packageFaceInfo.itemid);

        // The icon index is the item id modulo 4000. For example, 4002 gives 2 and the sprite
        // "p_face_icon2".
        int _index = packageFaceInfo.itemid % 4000;

        string m_spStr = "p_face_icon" + _index;
        image_itemIcon.overrideSprite = ToolFunc.loadSprite(m_spStr);

        text_itemName.text = face.name;

        image_using.gameObject.SetActive(true);
    }
}
