/*
 * Plays a click particle effect at the point where the left mouse button is pressed. Awake
 * instantiates the effect prefab once, keeps it across scene loads and takes the particle systems
 * of its children "1" and "2". On each press, Update moves the effect there and replays both
 * systems.
 */
using System;
using UnityEngine;
using Common;

public class ClickEffect : DDOLSingleton<ClickEffect>
{
    GameObject go;

    ParticleSystem ps1, ps2;
    void Awake()
    {
        UnityEngine.Object obj = Resources.Load("Default/unityEffect/clickEffect/ellipsEff");
        go = GameObject.Instantiate(obj) as GameObject;
        DontDestroyOnLoad(go);

        Common.COM.SetOrder(go.transform, 1300);
        ps1 = go.transform.Find("1").GetComponent<ParticleSystem>();
        ps2 = go.transform.Find("2").GetComponent<ParticleSystem>();

        ps1.playOnAwake = false;
        ps2.playOnAwake = false;
        
    }   

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (go == null)
                return;
            Vector3 temp = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
            // The instance has no parent, so localPosition is its world position; z is fixed at
            // -9.
            go.transform.localPosition = new Vector3(temp.x, temp.y, -9);

            ps1.Play();
            ps2.Play();
        }
    }
}
