/*
 * Lazily created singleton that records up to 10 seconds from the default microphone into the main
 * camera's AudioSource. It copies the recording out when recording stops, and plays sample arrays
 * back through the same clip. Record must come before PlayRecord, because playback writes into the
 * clip that recording created.
 */
using UnityEngine;
/// <summary>
/// 录音 播放 暂存
/// </summary>
public class MicroPhoneMgr  {
    static MicroPhoneMgr _instance;
    AudioSource audio;
    //用于保存本机的音频数据
    float[] samples;
    //设置采样率  
    int sFrequency = 11000;
    public static MicroPhoneMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MicroPhoneMgr();
            }
            // Init runs on every access, so the AudioSource is fetched again from the current
            // Camera.main, and added if missing.
            _instance.Init();
            return _instance; 
        }
    }

    void Init()
    {
        audio = Camera.main.GetComponent<AudioSource>();
        if (audio == null)
        {
            audio = Camera.main.gameObject.AddComponent<AudioSource>();
        }
    }

    //点击开始按钮开始往音频控件中放置音频（注意每次必须重新获取，不能获取一次存一辈子）
    public void Record()
    {
        if (Microphone.devices.Length > 0)
        {
            audio.Stop();
            audio.loop = false;
            // The source stays muted while recording, so the live input is not heard.
            audio.mute = true;
            audio.clip = Microphone.Start(null, false, 10, sFrequency); //只使用一个麦克风设备，不循环录音，录时10秒钟
            // Spins until the microphone has delivered its first sample before starting the
            // source.
            while (Microphone.GetPosition(null) <= 0) { }
            audio.Play();
        }
        else 
        {
            NGUIDebug.Log("没有找到麦克风");
        }
    }
    //停止录音的同时保存一份录音数据
    public void StopRecord()
    {
        if (!Microphone.IsRecording(null))
        { return; }
        Microphone.End(null);//停止内置麦克
        // The whole clip is copied; at 11000 Hz and 10 seconds, a mono clip gives 110000 values.
        float[] m_MusicByte = new float[audio.clip.samples * audio.clip.channels];
        audio.clip.GetData(m_MusicByte, 0);
        samples = m_MusicByte;

        audio.Stop();
    }

    public float[] getSamples
    {
        get
        {
            return samples;
        }
    }

    //播放录音
    public void PlayRecord(float[] samples)
    {
        if (Microphone.IsRecording(null))
        {
            return;
        }
        if (audio.clip == null)
        {
            return;
        }
        float[] data = new float[samples.Length];
        for (int i = 0; i < samples.Length; i++)
        {
            // Each sample is halved, e.g. 0.8 becomes 0.4.
            data[i] = samples[i] * 0.5f;
        }
        // The data overwrites the current clip from its first sample.
        audio.clip.SetData(data, 0);
        audio.mute = false;
        audio.loop = false;
        audio.Play();
    }

}
