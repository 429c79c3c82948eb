using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
	[Serializable]
	public class SettingsPanel
	{
		public GameObject SettingPanelprefab;
		public Slider qualitySlider;
		public Toggle musicOn;                                                         //Quick reference to the UI elements of sound settings panel
		public Toggle soundOn;                                                         //Quick reference to the UI elements of sound settings panel
		public Toggle tiltControl;
		public Toggle simpleControl;
	}

	public string publisherName;

	public GameObject mainPanel;
	public GameObject rewardPanel;
	public GameObject loadingPanel;
	public GameObject resultsPanel;
	public GameObject selectPanel;
	public GameObject challengeCarPanel;
	public Button nextCarButton;
	public Button prevCarButton;
	public GameObject chooseAndStartButton;
	public SettingsPanel settingsPanel;

	public int car;
	public int unlockedcars;

	private Transform cameraPos;

	// Use this for initialization
	void Awake()
	{
		// An unset key reads as 0, so a first launch applies quality level 0 and moves the slider
		// to 0.
		QualitySetting(PlayerPrefs.GetInt("QualitySettings"));        //Set Quality of the game grphixs
		unlockedcars = PlayerPrefs.GetInt("UnlockedCar");

		// Stored flags are inverted: 1 means sound off and 0 means on, so a missing key (read as
		// 0) starts with sound on.
		if (PlayerPrefs.GetInt("AudioActive") == 1) //If player chose to turn off the audio in a settings
		{
			settingsPanel.soundOn.isOn = false;
			// Called in both branches so the volume and the saved flag always follow the toggle
			// state just set.
			EnableSoundButton();
		}
		else
		{
			settingsPanel.soundOn.isOn = true;
			EnableSoundButton();
		}

		// Same inverted rule as audio: 1 means muted, and an unset key leaves music playing.
		if (PlayerPrefs.GetInt("MusicActive") == 1) //If player chose to turn off the music in a settings
		{
			settingsPanel.musicOn.isOn = false;
			EnableMusicButton();
		}
		else
		{
			settingsPanel.musicOn.isOn = true;
			EnableMusicButton();
		}

		// 1 selects tilt; anything else, including an unset key, falls back to simple button
		// control.
		if(PlayerPrefs.GetInt("ControlMode") == 1)
		{
			SetTiltControl();
		}
		else
		{
			SetSimpleButtonControl();
		}

		// Camera.main finds the camera tagged MainCamera, so such a camera must exist when the
		// menu loads.
		cameraPos = Camera.main.transform; //Camera position

		mainPanel.SetActive(true); //Show a starting menu
	}

	//Start the game
	public void Play()
	{
		// Every menu panel is hidden and the loading panel shown before the scene switch starts.
		LoadingPage();
		// Mode is written by TimeMode (1) or ScoreModeMode (0); 1 loads the challenge scene and
		// any other value the normal play scene.
		if (PlayerPrefs.GetInt("Mode") == 1)
		{
			SceneManager.LoadScene("ChallengeScene");
		}
		else
		{
			SceneManager.LoadScene("PlayScene");
		}
	}

	public void StartButton()
	{
		settingsPanel.SettingPanelprefab.SetActive(false);         //Closing settings
		rewardPanel.SetActive(false);
		mainPanel.SetActive(false);                                //Closing main menu
		selectPanel.SetActive(true);

	}

	public void TimeMode()
	{
		PlayerPrefs.SetInt("Mode", 1);
		settingsPanel.SettingPanelprefab.SetActive(false);         //Closing settings
		rewardPanel.SetActive(false);
		mainPanel.SetActive(false);                                //Closing main menu
		selectPanel.SetActive(false);
		challengeCarPanel.SetActive(true);
		chooseAndStartButton.gameObject.SetActive(true);
		// Car selection restarts at index 0 each time the timed mode panel opens.
		car = 0;
	}

	public void ScoreModeMode()
	{
		PlayerPrefs.SetInt("Mode", 0);
		Play();
	}

	public void PlayTimeMode()
	{
		// The chosen index is saved before Play so the timed scene can read it after loading.
		PlayerPrefs.SetInt("ChoosedCar", car);
		Play();
	}

	public void SettingsPanelButton()
	{
		mainPanel.SetActive(false);                                //Close the main menu
		settingsPanel.SettingPanelprefab.SetActive(true);          //Show a settings panel
	}

	public void ResultsPanelButton()
	{
		resultsPanel.SetActive(true); //Show a results panel
		mainPanel.SetActive(false); //Close the main menu
	}

	public void BackButton()
	{
		resultsPanel.SetActive(false);                            //Close the results panel
		settingsPanel.SettingPanelprefab.SetActive(false);        //Close the settings panel
		rewardPanel.SetActive(false);
		mainPanel.SetActive(true);                                //Show the main menu
	}

	public void BackFromStartButton()
	{
		settingsPanel.SettingPanelprefab.SetActive(false);        //Close the settings panel
		rewardPanel.SetActive(false);
		selectPanel.SetActive(false);
		mainPanel.SetActive(true);                                //Show the main menu
	}

	public void BackFromCarSelectButton()
	{
		settingsPanel.SettingPanelprefab.SetActive(false);        //Close the settings panel
		rewardPanel.SetActive(false);
		mainPanel.SetActive(false);
		challengeCarPanel.SetActive(false);
		mainPanel.SetActive(true);
	}

	//Exit the game
	public void ExitButton()
	{
		Application.Quit();
	}

	public void ResetData()
	{
		// Clears settings as well as progress; values already applied stay in effect until the
		// next Awake reads the empty store.
		PlayerPrefs.DeleteAll();
	}

	public void RewardButton()
	{
		settingsPanel.SettingPanelprefab.SetActive(false);
		mainPanel.SetActive(false);
		rewardPanel.SetActive(true);
	}

	private void LoadingPage()
	{
		settingsPanel.SettingPanelprefab.SetActive(false);
		rewardPanel.SetActive(false);
		mainPanel.SetActive(false);                                //Close the main menu
		challengeCarPanel.SetActive(false);
		selectPanel.SetActive(false);

		loadingPanel.SetActive(true);                              //show a loading panel
	}

	private void CarSelectButtonsInteractable()
	{
		nextCarButton.interactable = true;
		prevCarButton.interactable = true;
	}

	public void ClickMoreButton()
	{
		// Opens the store app's search for apps by publisherName through the market URI scheme.
		Application.OpenURL("market://search?q=pub:" + publisherName);
	}

	public void ShowVideoRewarded()
	{
		Ads.GetInstance().ShowVideoFirst();
	}

	/////////////////////////////////////////SETTING PANEL BUTTONS/////////////////////////////////////////
	//Function wich sets a quality of the game graphics
	public void SetQuality()
	{
		// Position 0 is remapped to 1, so the menu never applies level 0 from the slider.
		if (settingsPanel.qualitySlider.value == 0)                             //Exception if all sliders were turned off, its impossible though
		{
			settingsPanel.qualitySlider.value = 1;                              //Default 1 positon
		}

		// Only whole positions 1 to 4 apply a level; any other slider value changes nothing.
		if (settingsPanel.qualitySlider.value == 1)
		{
			QualitySetting(1);                                    //applied when the slider is at the position 1
		}
		else if (settingsPanel.qualitySlider.value == 2)
		{
			QualitySetting(2);                                  //applied when the slider is at the position 2
		}
		else if (settingsPanel.qualitySlider.value == 3)
		{
			QualitySetting(3);                                   //applied when the slider is at the position 3
		}
		else if (settingsPanel.qualitySlider.value == 4)
		{
			QualitySetting(4);                                //applied when the slider is at the position 4
		}
	}

	//Function to save a quality of the graphics to use it to differentiate specific quality graphic buttons and change a graphic everywhere in the game
	public void QualitySetting(int quality)
	{
		// Writing the slider keeps its position matching the level that is saved and applied.
		settingsPanel.qualitySlider.value = quality;                            //Set Quality
		PlayerPrefs.SetInt("QualitySettings", quality);                     //Save Quality in a memory
		// The second argument also applies the level's expensive changes, such as anti-aliasing,
		// right away.
		QualitySettings.SetQualityLevel(quality, true);                     //Set Quality everywhere in the game
	}

	public void EnableSoundButton()
	{
		if (settingsPanel.soundOn.isOn == true)
		{
			AudioListener.volume = 1;
			PlayerPrefs.SetInt("AudioActive", 0);
		}
		else if (settingsPanel.soundOn.isOn == false)
		{
			AudioListener.volume = 0;
			PlayerPrefs.SetInt("AudioActive", 1);
		}
	}

	public void EnableMusicButton()
	{
		if (settingsPanel.musicOn.isOn == true)
		{                                                          //if true, turn the music back on
			// The flag is saved only when the main camera has an AudioSource; without one the
			// music choice is not stored.
			if (Camera.main.GetComponent<AudioSource>() != null)
			{
				Camera.main.GetComponent<AudioSource>().mute = false;
				PlayerPrefs.SetInt("MusicActive", 0);
			}

		}
		else if (settingsPanel.musicOn.isOn == false)
		{
			if (Camera.main.GetComponent<AudioSource>() != null)
			{
				Camera.main.GetComponent<AudioSource>().mute = true;
				PlayerPrefs.SetInt("MusicActive", 1);
			}
		}
	}

	public void SetTiltControl()
	{
		PlayerPrefs.SetInt("ControlMode",1);
		// The two control toggles are kept exclusive by hand: choosing one clears the other.
		settingsPanel.simpleControl.isOn = false;
	}

	public void SetSimpleButtonControl()
	{
		PlayerPrefs.SetInt("ControlMode", 0);
		settingsPanel.tiltControl.isOn = false;
	}
}
