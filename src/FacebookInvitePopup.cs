/*
 * Close is called from UIButtonMessage and hides the popup's own GameObject through Dequeue;
 * Invite does nothing.
 */
using UnityEngine;

public class FacebookInvitePopup : MonoBehaviour
{
    public FacebookInvitePopup()
    {
    }

    public void Invite()
    {
    }

    //called from UIButtonMessage
    public void Close()
    {
        Dequeue();
    }

    private void Dequeue()
    {
        //pop from queue
        NGUITools.SetActive(gameObject, false);
    }
}
