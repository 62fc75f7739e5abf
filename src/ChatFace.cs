/*
 * Animates one chat face by stepping its UITexture through the first three textures of its list
 * every 0.3 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChatFace : MonoBehaviour {
    UITexture sp;
    int faceID;
    List<Texture> faceList= new List<Texture>();
    float time;
    float interval = 0.3f;
    int index = 0;
	void Awake () {
	
	}
	
    void Start()
    {
    }

	/// <summary>
	/// Must run before the first Update, which reads sp and faceList.
	/// </summary>
	public void SetPic (int id,List<Texture> _faceList, int _index = 0) {
        sp = gameObject.GetComponent<UITexture>();
        faceID = id;
        faceList = _faceList;
        sp.mainTexture = faceList[_index];
        index = _index;
	}

    public int FaceId
    {
        get { return faceID; }
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > interval)
        {
            time = 0;
            index++;
            // Only indices 0 to 2 are shown, so faceList needs at least three textures.
            if (index > 2)
            {
                index = 0;
            }
            sp.mainTexture = faceList[index];
        }
    }
}
