/*
 * On start, records the world x and y of each direct child, in child order, as map 1's grid
 * position list and writes it to a JSON file.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using LitJson;

public class CreateRichManMap : MonoBehaviour
{
	private int mapId = 1; 
	// Use this for initialization
	void Start ()
	{
        Dictionary <string, List <pos>> jsonRoot = new Dictionary<string, List<pos>>();
        List<pos> ds = new List<pos>();        
        for (int i = 0; i < transform.childCount; i++)
        {
            pos p = new pos();
            p.xPos = transform.GetChild(i).position.x;
            p.yPos = transform.GetChild(i).position.y;
            ds.Add(p);
        }

        jsonRoot.Add(mapId.ToString(), ds);
        string s = JsonMapper.ToJson(jsonRoot);
        // The dictionary is turned into a JSON string and parsed back, giving the JsonData passed
        // to SaveJsonFile.
        JsonData jd = JsonMapper.ToObject(s);
        Singleton<resLoad>.Instance.SaveJsonFile(jd, "_LDB/richManGirdPos.json");
	}
}
