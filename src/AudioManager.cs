using UnityEngine;
public class AudioManager : MonoBehaviour
{   
    public AudioSource[] audios;

  // Start is called before the first frame update
  void Start()
  {
    audios = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
  }

  // Update is called once per frame
  void Update()
  {
    if (PlayerPrefs.GetInt("Sound") == 1)
        {
      foreach (AudioSource au in audios)
      {
        au.mute = true;
      }
    } else
        {
      foreach (AudioSource au in audios)
      {
        au.mute = false;
      }
    }

  }
}
