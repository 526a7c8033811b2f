/*
 * Plays a sound and shows the door animations when a Player-tagged collider enters the trigger. It
 * hides them again once every such collider has left, counting occupants in a list so several
 * players share one open state.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpenStorageDoor : MonoBehaviour
{
    public UITween[] doorAnim;
    /// <summary>
    /// Lets a second entrant skip OpenDoor, so the sound does not replay.
    /// </summary>
    bool isOpen = false;

    private List < Collider > enter = new List<Collider>();

    private void OpenDoor() {
        MasterAudio.PlaySound("DoorSound");
        isOpen = true;
        for (int i = 0; i < doorAnim.Length; i++) {
            doorAnim[i].Show();
        }
    }

    private void CloseDoor() {
        // Stops a close sound from playing when the door was never opened.
        if (!isOpen) {
            return;
        }
        MasterAudio.PlaySound("DoorSound");
        isOpen = false;
        for (int i = 0; i < doorAnim.Length; i++) {
            doorAnim[i].Hide();
        }
    }

    private void OnTriggerEnter(Collider coll) {
        if(coll.tag== "Player") {
            enter.Add(coll);
            if (!isOpen) {
                OpenDoor();
            }
        }
    }

    private void OnTriggerExit(Collider coll) {
        if (coll.tag == "Player") {
            // Remove drops one matching entry. With two players inside and one leaving, the count
            // is 1 and the door stays open.
            enter.Remove(coll);
            if(enter.Count==0 )
            CloseDoor();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
