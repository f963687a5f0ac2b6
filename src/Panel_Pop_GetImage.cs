using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// Pop-up that shows one event image, fetched by URL the first time and read from a cached PNG
/// afterwards.
/// </summary>
public class Panel_Pop_GetImage : MonoBehaviour
{

	public Image image_default;
	public Image image_get;

	public Button button_close;

	public Text text_name;

	private Animator anim_getImage;

	private string filePath;

	public const int LINK_TYPE0 = 0;
	public const int LINK_TYPE1 = 1;
	public const int LINK_TYPE2 = 2;
	public const int LINK_TYPE3 = 3;
	private int linkType;

	public delegate void OnImageClick ();

	public OnImageClick onImageClick;


	void Awake ()
	{
		anim_getImage = transform.GetComponent<Animator> ();
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}



	public void InitGetImageData (ActivityRespData _data)
	{
		// The previous image's download, if still running, is stopped: it would show and cache that
		// image as this one.
		StopAllCoroutines ();
		this.onImageClick = null;
		text_name.text = _data.name;
		image_default.gameObject.SetActive (false);
		image_get.gameObject.SetActive (false);
		linkType = _data.click_link;

		// The cache path is null when the image name would resolve outside the Resources folder,
		// so such names are always downloaded and never written to disk.
		filePath = GetCachePath (_data.image_name);
		if (filePath != null && File.Exists (filePath)) {
			Debug.Log ("文件" + _data.image_name + "已存在");

			// The cached PNG is read from its path: Resources.Load sees only what the build packed,
			// not a file written at run time.
			Texture2D image_tex = new Texture2D (2, 2);
			image_tex.LoadImage (File.ReadAllBytes (filePath));
			image_get.gameObject.SetActive (true);
			image_get.overrideSprite = Sprite.Create (image_tex, new Rect (0, 0, image_tex.width, image_tex.height), Vector2.zero);

		} else {
			Debug.Log ("文件 " + _data.image_name + " 开始下载 " + _data.image_addr);
			image_default.gameObject.SetActive (true);
			// The default image stays visible until the download coroutine swaps in the real one.
			StartCoroutine (GetImage (_data.image_addr));
		
		}

	}

	private static string GetCachePath (string imageName)
	{
		try {
			string resourcesDir = Path.GetFullPath (Path.Combine (Application.dataPath, "Resources")) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath (resourcesDir + imageName + ".png");
			return fullPath.StartsWith (resourcesDir, System.StringComparison.Ordinal) ? fullPath : null;
		} catch (System.Exception) {
			return null;
		}
	}

	IEnumerator GetImage (string _url)
	{

		// filePath is read at completion; InitGetImageData stops this download before it changes.
		WWW www = new WWW (_url);
		yield return www;
		// A failed download leaves the default image up and caches nothing.
		if (!string.IsNullOrEmpty (www.error)) {
			yield break;
		}
		image_default.gameObject.SetActive (false);
		image_get.gameObject.SetActive (true);
		Texture2D newTexture = www.texture;
		image_get.overrideSprite = Sprite.Create (newTexture, new Rect (0, 0, newTexture.width, newTexture.height), Vector2.zero);

		// A null cache path skips saving; the image is still shown.
		if (filePath != null) {
			byte[] pngData = newTexture.EncodeToPNG ();
			File.WriteAllBytes (filePath, pngData);
		}
		Debug.Log ("文件下载完毕");
	}

	public void ImageClick ()
	{
		
	}


	public void BtnClose ()
	{
		SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_FALSE);
		anim_getImage.Play ("PopGetImage_Close");
	}

	public void Open ()
	{
		SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_BUTTON);
		gameObject.SetActive (true);
		anim_getImage.Play ("PopGetImage_Open");
	}

	public void OpenEvent ()
	{
		anim_getImage.Play ("PopGetImage_On");
	}

	public void CloseEvent ()
	{
		Debug.Log ("CloseEvent " + (onImageClick != null));
		// Called from the close animation, so the next queued image is shown only after this one
		// has finished closing.
		GetImageManager.instance.ShowGetImage ();
	}

	public void Click_Link ()
	{
		switch (linkType) {
		case LINK_TYPE0:
			break;
		case LINK_TYPE1:
			break;
		case LINK_TYPE2:
			break;
		case LINK_TYPE3:
			break;
		}
			
	}


}
