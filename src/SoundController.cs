/*
 * Plays the game's sound effects through a static instance and keeps two button sprites in step
 * with a sound on/off setting. Start sets Static and reads the PlayerPrefs key "Musica" (default
 * 1). Update reads the key again every frame, so a change made elsewhere takes effect on the next
 * frame. Each Play method passes its clip to switchAudioSources, which plays nothing unless the
 * setting is 1. Static stays null until Start has run.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {


        public AudioClip ClickSound;
        public AudioClip ballUp;
        public AudioClip ScoreIncrease;
        public AudioClip GameOver;
        public AudioClip scoreIncreaseRecord;
        public AudioClip fall;
        public AudioSource[] audioSources;
		/// <summary>
		/// Static, so it is shared by every instance. A value of 1 means sound is on and any other
		/// value means off.
		/// </summary>
		static int playing;
        public static SoundController Static=null;
        public GameObject SoundButton;
        public GameObject ReplaySoundButton;

        public Sprite SoundOn;
        public Sprite SoundOff;
	public AudioClip[] voicesAudios;
	public AudioClip[] voicesAudiosShort;
        // Use this for initialization
        void Start () {
        
          Static = this;
			
				playing=PlayerPrefs.GetInt("Musica",1);

		}

        public void PlayScoreIncrease()
        {
            switchAudioSources(ScoreIncrease);
        }
        public void PlayBallUp()
        {
            switchAudioSources(ballUp);
        }
        public void PlayFall()
        {
            switchAudioSources(fall);
        }
        public void PlayGameOver()
        {
            switchAudioSources(GameOver);
        }
	public void PlayGameOverVoice()
	{
		// The int overload of Random.Range excludes its maximum, so the index runs from 0 to
		// Length-1. An empty array makes the index invalid.
		switchAudioSources(voicesAudios[Random.Range(0,voicesAudios.Length)]);
	}
	
	public void PlayGameOverVoiceShort()
	{
		switchAudioSources(voicesAudiosShort[Random.Range(0,voicesAudiosShort.Length)]);
		
	}
        public void PlayClickSound()
        {
            switchAudioSources(ClickSound);
        }
        public void PlayClickRecordSound()
        {
            switchAudioSources(scoreIncreaseRecord);
        }
        
        void switchAudioSources( AudioClip clip) {
			
               if (playing==1) {
				// The clip with this name is played on the component's own AudioSource instead of
				// as a one-shot. It is not restarted while that source is still playing.
				if (clip.ToString()=="NFF-throw-05 (UnityEngine.AudioClip)") {
					if (!audio.isPlaying) {
						audio.Play();
					}
				} else {
					// PlayOneShot lets clips overlap on the first source, so audioSources needs at
					// least one element.
					audioSources [0].PlayOneShot (clip, 1F);
				}
			}
            
        }

        void Update()
        {
            playing= PlayerPrefs.GetInt("Musica",1);
        }

      

        void OnGUI()
        {
            CheckButton(SoundButton);
            CheckButton(ReplaySoundButton);
        }
        /// <summary>
        /// A null button is skipped. Otherwise its sprite is set from the current setting on every
        /// OnGUI call.
        /// </summary>
        void CheckButton(GameObject obj)
        {
                if (playing == 1 && obj != null)
                {
                    obj.GetComponent<SpriteRenderer>().sprite = SoundOn;
                    
                }
                else if (obj != null)
                {
                    obj.GetComponent<SpriteRenderer>().sprite = SoundOff;
                }
        }

          
    }
