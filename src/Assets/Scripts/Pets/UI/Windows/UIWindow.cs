/*
 * Base for windows that open and close through subclass coroutines. Open stores its parameters and
 * activates the object, and OnEnable then starts the open process. Close starts the close process.
 * curProcess makes Open and Close return early while a process runs.
 */
using UnityEngine;
using System.Collections;

public abstract class UIWindow : MonoBehaviour 
{
    protected abstract WindowType GetWindowType();

    abstract protected void	Init();
    abstract protected IEnumerator OnProcess_Open();
    abstract protected IEnumerator OnProcess_Close();

    IEnumerator curProcess = null;

    void Start()
    {
        Init();               
    }

    public void Open(params int[] _params)
    {
        if(gameObject.activeSelf)
            return;

        if (curProcess != null)
            return;

        SetParams(_params);

        gameObject.SetActive (true);
    }

    /// <summary>
    /// Every activation starts the open process, including one made without Open.
    /// </summary>
    void OnEnable()
    {
        curProcess = OpenProcess();
        StartCoroutine(curProcess);
    }

    public void Close()
    {
        if (!gameObject.activeSelf)
            return;

        if (curProcess != null)
            return;

        curProcess = CloseProcess();
        StartCoroutine(curProcess);
    }

    protected virtual void SetParams(params int[] param)
    {
    }

    public virtual void Refresh()
    {

    }

    IEnumerator OpenProcess()
    {
        yield return StartCoroutine(OnProcess_Open());
        curProcess = null;
    }

    IEnumerator CloseProcess()
    {
        // Not awaited: deactivating the object below stops its coroutines, so only the part of
        // OnProcess_Close before its first yield runs.
        StartCoroutine(OnProcess_Close());
        curProcess = null;
        gameObject.SetActive(false);
        yield break;
    }
}
