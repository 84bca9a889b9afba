/*
 * Hooks the sibling Button's click event in Awake so that each click plays ClickSound once through
 * the assigned AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonClickSound : MonoBehaviour
{
    public AudioSource AudioSource;
    public AudioClip ClickSound;

    public void Awake()
    {   
        this.GetComponent<Button>().onClick.AddListener(PlayClickSound);
    }

    private void PlayClickSound()
    {
        AudioSource.PlayOneShot(ClickSound);
    }
}
