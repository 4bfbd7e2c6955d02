/*
 * Plays menu and in-game music from one object kept across scenes. It uses two looping
 * AudioSources that both play all the time and are switched only by volume. Awake draws a random
 * ran value, and Start compares it with the MenuSongScript on the object named MenuSong, so a copy
 * whose value differs destroys itself. Update then periodically follows the main camera and sets
 * the volumes from the scene name and the MuteMusic pref.
 */
using UnityEngine;

public class MenuSongScript : MonoBehaviour 
{
	public AudioClip MenuSong;
	public AudioClip GameSong;
	public AudioSource MenuSongSoundSource;
	public AudioSource GameSongSoundSource;
	public float ran;
	
	int FrameSkip;
	void Awake()
	{
		ran = Random.Range(0, 100000);
		DontDestroyOnLoad (transform.gameObject);
		DontDestroyOnLoad(MenuSongSoundSource);

	}
	
	
	void Start()
	{
		if(GameObject.Find("MenuSong").GetComponent<MenuSongScript>().ran != ran)
			Destroy(gameObject);
		
		MenuSongSoundSource = gameObject.AddComponent<AudioSource>();
		MenuSongSoundSource.clip = MenuSong;
		// Both sources start silent, so nothing is heard until Update's first volume pass picks a
		// source.
		MenuSongSoundSource.volume = 0;
		MenuSongSoundSource.loop = true;
		MenuSongSoundSource.Play();
		MenuSongSoundSource.minDistance = 5;
		MenuSongSoundSource.dopplerLevel = 0.0f;
		
		
		GameSongSoundSource = gameObject.AddComponent<AudioSource>();
		GameSongSoundSource.clip = GameSong;
		GameSongSoundSource.volume = 0f;
		GameSongSoundSource.loop = true;
		GameSongSoundSource.Play();
		GameSongSoundSource.minDistance = 5;
		GameSongSoundSource.dopplerLevel = 0.0f;
	}
	
	
	void Update()
	{
		
		// FrameSkip counts 0 to 6, so the volume pass runs on one frame out of seven. In the
		// loading scenes the volumes set earlier are kept.
		if(FrameSkip > 5)
		{
			FrameSkip = 0;
			
			transform.position = Camera.main.transform.position;
			if(Application.loadedLevelName != "LoadingScene" && 
				Application.loadedLevelName != "LoadingScene_Empty" && 
					Application.loadedLevelName != "LoadingSceneUp")
			{
				if(Application.loadedLevelName == "GameLevel" || 
					Application.loadedLevelName == "GameLevel2"  || 
						Application.loadedLevelName == "GameLevel3" || 
							Application.loadedLevelName == "GameLevel4" 
							)
				{
				    if(PlayerPrefs.GetInt("MuteMusic") == 1)
					{
						MenuSongSoundSource.volume = 0;
						GameSongSoundSource.volume = 0;
						
					}
				    else
				    {
						MenuSongSoundSource.volume = 0;
						GameSongSoundSource.volume = 0.2f;
					}
				}
				else
				{
					if(PlayerPrefs.GetInt("MuteMusic") == 1)
					{
						MenuSongSoundSource.volume = 0;
						GameSongSoundSource.volume = 0;	
					}
				    else
				    {
				      MenuSongSoundSource.volume = 0.5f;
					  GameSongSoundSource.volume = 0f;
					}
				}
				
			}
		}
		
		else
		FrameSkip++;
	}
	
}
