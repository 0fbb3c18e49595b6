/*
 * Writes a debug readout into the Text on the same GameObject. Every frame, profileStatus samples
 * managed-heap figures into the memory fields. The text itself is rebuilt only every 61st frame,
 * with the current and averaged frame rate, texture and audio memory in MB, and two resume timers
 * from SylaRiaFramework.App. On the frames in between, Update returns early, so the last text
 * stays on screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;
using SylaRiaFramework;

/// <summary>
/// 各メソッドを、更新し続けることでログが見れる
/// </summary>
public class Console : MonoBehaviour {

    Text TM;
    int fpsCnt;
    float fps;
    float fpsSum;
    float fpsAve;

    // メモリ項目
    long m_UsedMemSize;
    long m_MaxUsedMemSize;
    long m_CollectMemSize;
    float m_LastCollectTime;
    float m_LastCollectNum;
    float m_CollectDeltaTime;
    float m_LastCollectDeltaTime;
    long m_AllocRate;
    long m_LastAllocMemSize;
    float m_LastAllocSet = -9999;

    /// <summary>
    /// メモリ単位
    /// </summary>
    public const int SIZE_KB = 1024;
    /// <summary>
    /// This is 1024 * 1024, so 52,428,800 bytes shows as 50.00MB.
    /// </summary>
    public const int SIZE_MB = 1048576;

    string[] keys;
    Dictionary<string,string> dic;
    string data;

    /// <summary>
    /// 初期化
    /// </summary>
    void Start () {
        TM = GetComponent<Text> ();
        fpsCnt = 0;
        fps = 0f;
        fpsSum = 0f;
        fpsAve = 0f;
    }
	
    /// <summary>
    /// 更新
    /// </summary>
	void Update () {
        StringBuilder sb = new StringBuilder();

        // メモリの取得
        profileStatus();

        // FPSの表示
	    fps = 1 / Time.deltaTime;
        // 60フレーム分の平均を入れます
	    fpsCnt++;
	    // fpsSum gathers the rates of counts 1 to 60. On count 61 the average is taken over those
	    // 60 samples, and this frame's own rate is left out. Example: sixty frames of 0.02 s sum
	    // to 3000, for an average of 50.
	    if (fpsCnt > 60) {
	        fpsAve = fpsSum / 60f;
	        fpsCnt = 0;
	        fpsSum = 0;
	    } else {
	        fpsSum += fps;
	        return;
        }

        sb.AppendLine("-----FPS解析-----");
        sb.AppendLine( fps.ToString("0.000") + " FPS");
        sb.AppendLine( fpsAve.ToString("0.000") + " FPS ave" );
        // Converts bytes to MB.
        sb.AppendLine("TextureSizeOnMem:" + ((float)Util.texAmountSize / SIZE_MB).ToString("0.00") + "MB");
        sb.AppendLine("audioSizeOnMem:" + ((float)SoundManager.soundAmountSize / SIZE_MB).ToString("0.00") + "MB");
        sb.AppendLine("resume:" + SylaRiaFramework.App.resumeTimer.ToString("0.0"));
        sb.AppendLine("old resume:" + SylaRiaFramework.App.oldResumeTimer.ToString("0.0"));
        sb.AppendLine ();
        sb.AppendLine ();

        TM.text = sb.ToString ();
	}

    /// <summary>
    /// メモリー状況
    /// </summary>
    private void profileStatus() {
        //GC回数
        int collectNum = System.GC.CollectionCount(0);
        // A change in the gen-0 collection count means at least one collection happened since the
        // previous call.
        if (m_LastCollectNum != collectNum) {
            m_LastCollectNum = collectNum;
            m_CollectDeltaTime = Time.realtimeSinceStartup - m_LastCollectTime;
            m_LastCollectTime = Time.realtimeSinceStartup;
            m_LastCollectDeltaTime = Time.deltaTime;
            // m_UsedMemSize still holds the previous call's reading, because it is refreshed
            // below, so this keeps the heap size from before the collection.
            m_CollectMemSize = m_UsedMemSize;
        }

        //使用メモリ
        m_UsedMemSize = System.GC.GetTotalMemory(false);
        if (m_UsedMemSize > m_MaxUsedMemSize) {
            m_MaxUsedMemSize = m_UsedMemSize;
        }

        //アロケーションレート
        if ((Time.realtimeSinceStartup - m_LastAllocSet) > 0.3f) {
            // The -9999 start makes the first call sample at once. Because m_LastAllocMemSize
            // starts at 0, that first rate equals the whole heap size.
            long sizeDiff = m_UsedMemSize - m_LastAllocMemSize;
            m_LastAllocMemSize = m_UsedMemSize;
            m_LastAllocSet = Time.realtimeSinceStartup;
            // A drop means memory was collected in the window, so the last rate is kept. Example:
            // readings of 10,000,000 and then 10,500,000 bytes give a rate of 500,000.
            if (sizeDiff >= 0) {
                m_AllocRate = sizeDiff;
            }
        }
    }

}
