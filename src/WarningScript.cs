/*
 * Hides its object on Awake; StartBlink shows it and plays any attached audio.
 */
using UnityEngine;

public class WarningScript : MonoBehaviour {

    void Awake()
    {
        gameObject.SetActive(false);
    }
    

    public void StartBlink()
    {
        gameObject.SetActive(true);
        if(audio)
            audio.Play();
    }
}
