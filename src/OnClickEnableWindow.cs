/*
 * On click, resolves the serialized type name and calls the generic
 * ConnectionlessPopupManager.EnableWindow for that type through reflection, passing 128 and false.
 */
using UnityEngine;
using System.Reflection;

public class OnClickEnableWindow : MonoBehaviour 
{
    [SerializeField] private string windowToEnable;

    private void OnClick()
    {
        System.Type type = System.Type.GetType(windowToEnable);
        System.Type popMang = typeof(ConnectionlessPopupManager);
        popMang.GetMethod("EnableWindow", BindingFlags.Static | BindingFlags.Public).MakeGenericMethod(type).Invoke(null, new object[] { 128, false });
    }
}
