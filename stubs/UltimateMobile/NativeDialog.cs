// Stand-in for Ultimate Mobile's native dialog: logged, and open until the host answers it as a
// person's tap would.
using System;
using UnityEngine;

public enum MNDialogResult
{
    YES,
    NO
}

public class MobileNativeDialog
{
    public static MobileNativeDialog open;
    public event Action<MNDialogResult> OnComplete;

    public MobileNativeDialog(string title, string message)
    {
        Debug.Log("dialog: " + title + " - " + message);
        open = this;
    }

    public void Answer(MNDialogResult result)
    {
        open = null;
        OnComplete?.Invoke(result);
    }
}
