using UnityEngine;
using UnityEngine.UI;

public class Pop_PackageFace : MonoBehaviour
{

    public Image image_itemIcon;
    public Text text_itemName;
    public Text text_itemInfo;
    public Image image_using;

    private PackageFaceInfo pakcageFaceInfo;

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
        pakcageFaceInfo = _data;

        AllItemFacesData face = ToolFunc.searchFace(pakcageFaceInfo.itemid);

        int _index = pakcageFaceInfo.itemid % 4000;

        string m_spStr = "p_face_icon" + _index;
        image_itemIcon.overrideSprite = ToolFunc.loadSprite(m_spStr);

        text_itemName.text = face.name;

        image_using.gameObject.SetActive(true);
    }
}
