/*
 * Registers as the option window type; Init is empty, and the open and close coroutines only yield
 * a single frame.
 */
using UnityEngine;
using System.Collections;


public class Window_Option : UIWindow
{
    protected override WindowType GetWindowType()
    {
        return WindowType.option;
    }

    protected override void Init()
    {
        
    }

    protected override IEnumerator OnProcess_Open()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }
}
