/*
 * Groups the robot's five animated parts and forwards open and close calls to each; Robot calls
 * into it, and OpenAll and CloseAll apply the call to every part.
 */
using UnityEngine;

public class Corps : MonoBehaviour
{
    public Head head;
    public CacheCou cacheCou;
    public CorpsARC corpsARC;
    public CorpsARC capotARD;
    public CorpsARC capotARG;

    void Start()
    {
		
    }

    public void OpenAll()
    {
        OpenHead();
        OpenCacheCou();
        OpenCorpsARC();
        OpenCapotARD();
        OpenCapotARG();
    }

    public void CloseAll()
    {
        // CloseAll closes the head in fast mode, while a single CloseHead call lets the caller
        // choose.
        CloseHead(true);
        CloseCacheCou();
        CloseCorpsARC();
        CloseCapotARD();
        CloseCapotARG();
    }

    public void OpenHead()
    {
        head.Open();
    }

    public void CloseHead(bool fast)
    {
        head.Close(fast);
    }

    /// <summary>
    /// Reads the head animator's Showing flag, so it reports the last requested state rather than a
    /// finished animation.
    /// </summary>
    public bool IsHeadOpen()
    {
        return head.IsHeadOpen();
    }

    public void OpenCacheCou()
    {
        cacheCou.Open();
    }

    public void CloseCacheCou()
    {
        cacheCou.Close();
    }

    public void OpenCorpsARC()
    {
        corpsARC.Open();
    }

    public void CloseCorpsARC()
    {
        corpsARC.Close();
    }

    public void OpenCapotARD()
    {
        capotARD.Open();
    }

    public void CloseCapotARD()
    {
        capotARD.Close();
    }

    public void OpenCapotARG()
    {
        capotARG.Open();
    }

    public void CloseCapotARG()
    {
        capotARG.Close();
    }
}
