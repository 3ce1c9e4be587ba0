// Stand-in for the operator's billing SDK (China Mobile's CmBillingAndroid plug-in). No payment can be
// made here: every request is answered unpaid, sent like the plug-in's UnitySendMessage to the named
// method on the named GameObject. No setting, file or call makes it answer "ok".
using UnityEngine;

public class CmBillingAndroid
{
    public static readonly CmBillingAndroid Instance = new CmBillingAndroid();

    public void DoBilling(string billingIndex, int count, string objectName, string method)
    {
        Debug.Log("billing " + billingIndex + " x" + count + ": unpaid");
        GameObject target = GameObject.Find(objectName);
        if (target != null) target.SendMessage(method, "fail");
    }
}
