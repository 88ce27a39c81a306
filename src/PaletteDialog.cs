using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class PaletteDialog : JalvirioDialog {

	private List<GameObject>[] m_SwatchButtons;

	private List<GameObject> m_PinnedButtons;
	private List<GameObject> m_PaletteDialogDragZoneButtons;
	private List<GameObject> m_PaletteNameTexts;
	private List<GameObject> m_PaletteListPanels;
	private List<GameObject> m_PaletteListButtons;
	private List<GameObject> m_PaletteListContentPanels;
	
	public GameObject paletteListPrefabButton;
	public Transform paletteListContentPanel;
	public bool m_bUpdatePalette = true;
	public bool m_bPinned = false;

	private PaintScene m_PatternScene;

	public bool m_bCreateSwatchTextures = true;

	public PaletteButton[] m_PaletteButtons;

	private bool m_PaletteSelectionMode = false;

    private bool m_bGameObjectsSet = false;

	// Use this for initialization
	public override void Start () 
	{
		m_DialogGOName = "PaletteDialog";

		base.Start();
		
		m_BlockUI = false;

		m_PatternScene = gameObject.GetComponent<PaintScene>();

		// the function will set this false
		m_bCreateSwatchTextures = true;
		m_bUpdatePalette = false;

		m_PaletteSelectionMode = false;

		PaletteButton.LoadTemplates();

		m_SwatchButtons = new List<GameObject>[32];

	}

	public override void OpenDialog( )
	{
		base.OpenDialog();

		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
	}

	public override void CloseDialog ()
	{
		base.CloseDialog();
	}

	void SetGameObjects()
	{
		if(!m_bGameObjectsSet)
		{
			if(!m_ParentScene)
			{
				return;
			}

			for(int i = 0; i < 32; ++i)
			{
				m_SwatchButtons[i] = m_ParentScene.FindGameObjectsWithName("Swatch" + i.ToString() + "Button");
			}
			
			m_bPinned = false;
			m_PinnedButtons = m_ParentScene.FindGameObjectsWithName("PinnedButton");
			m_PaletteDialogDragZoneButtons = m_ParentScene.FindGameObjectsWithName("PaletteDragZone");
			m_PaletteNameTexts = m_ParentScene.FindGameObjectsWithName("PaletteNameText");
			m_PaletteListPanels = m_ParentScene.FindGameObjectsWithName("PaletteListPanel");
			m_PaletteListButtons = m_ParentScene.FindGameObjectsWithName("PaletteListButton");
			m_PaletteListContentPanels = m_ParentScene.FindGameObjectsWithName ("PaletteListContentPanel");
		}

		m_bGameObjectsSet = true;
	}

	public override void Update () 
	{
		SetGameObjects();
		
		if(m_bUpdatePalette || m_bCreateSwatchTextures)
		{
			UpdatePalette();
			UpdatePaletteNames();
		}

		if(!m_bOpen)
		{
			return;
		}

		base.Update();

		foreach(GameObject text in m_PaletteNameTexts)
		{
			// only in Creative Mode
			text.SetActive(m_Settings.GetProgramGameMode() == (int)Game.GameMode.CreativePaint);
		}

		foreach(GameObject panel in m_PaletteListPanels)
		{
			// only in Creative Mode
			panel.SetActive(m_Settings.GetProgramGameMode() == (int)Game.GameMode.CreativePaint && m_PaletteSelectionMode);
		}

		foreach(GameObject button in m_PaletteListButtons)
		{
			// only in Creative Mode
			button.SetActive(m_Settings.GetProgramGameMode() == (int)Game.GameMode.CreativePaint);
		}
	}

	public void UpdatePalette()
	{
		if(m_PaletteController == null)
		{
			return;
		}

		// if zero colors don't do anything
		if(m_PaletteController.GetNumColors() <= 0)
		{
			return;
		}

		// update pinned button
		foreach(GameObject pinnedButton in m_PinnedButtons)
		{
			Texture2D texture = (Texture2D)Resources.Load(m_bPinned ? "ScenePaint/PalettePin" : "ScenePaint/PaletteMinimize");
			pinnedButton.GetComponent<Button>().image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0,0) ); 
				
		}

		
		
		// create the swatch textures if we need to
		if(m_bCreateSwatchTextures || m_PaletteButtons == null)
		{
			CreateSwatchTextures();
			
			// set a flag in the Pattern Scene to update launch palette button
			m_PatternScene.m_bUpdatePaletteLaunchButton = true;
		}
		
		// set swatch sprite buttons
		for(int i = 0; i < m_PaletteController.GetNumColors() ; i++)
		{
			// numbers are disabled in some modes
			bool bNumberTexture = false;
			switch((Game.GameMode)m_Settings.GetProgramGameMode())
			{
			case Game.GameMode.Timed:
			case Game.GameMode.Hint:
			case Game.GameMode.Scored:
			case Game.GameMode.Normal:
				// no numbers if 0 remaining pieces
				bNumberTexture = m_PaletteController.GetWorkingPaletteNumberUnfilledPieces(i) > 0;
				break;
				
			case Game.GameMode.InstantPaint:
				bNumberTexture = false;
				break;
				
			case Game.GameMode.CreativePaint:
				bNumberTexture = true;
				break;
			}
			
			foreach(GameObject swatchButton in m_SwatchButtons[i])
			{
				swatchButton.SetActive(true);
				
				if(bNumberTexture)
				{
					swatchButton.GetComponent<Button>().interactable = true;
					
					if(i == m_PaletteController.GetWorkingID())
					{
						swatchButton.GetComponent<Button>().image.sprite = Sprite.Create(m_PaletteButtons[i].m_TextureSelectedUp, new Rect(0, 0, m_PaletteButtons[i].m_TextureSelectedUp.width, m_PaletteButtons[i].m_TextureSelectedUp.height), new Vector2(0,0) ); 				}
					else
					{
						swatchButton.GetComponent<Button>().image.sprite = Sprite.Create(m_PaletteButtons[i].m_TextureUp, new Rect(0, 0, m_PaletteButtons[i].m_TextureUp.width, m_PaletteButtons[i].m_TextureUp.height), new Vector2(0,0) ); 
					}						
				}
				else
				{
					swatchButton.GetComponent<Button>().interactable = false;
					
					Texture2D texture = (Texture2D)Resources.Load("ScenePaint/swatchDisabled");
					swatchButton.GetComponent<Button>().image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0,0) ); 
				}
			}
		}		
		
		// turn off all the rest
		for(int i = m_PaletteController.GetNumColors() ; i < 32 ; i++)
		{
			foreach(GameObject swatchButton in m_SwatchButtons[i])
			{
				swatchButton.SetActive(false);
			}
		}
		
		
		m_bUpdatePalette = false;
	}

	public void UpdatePaletteNames()
	{
		foreach(GameObject text in m_PaletteNameTexts)
		{
			text.GetComponent<Text>().text = m_PaletteController.GetWorkingPalettePaletteName();
		}
	}

	public void CreateSwatchTextures()
	{
		// this updates all the numbers
		PaletteButton.UpdateNumberImages();
		
		// read the potentially new info about number of colors
		int numColors = m_PaletteController.GetNumColors();
		
		if(numColors > 0)
		{
			m_PaletteButtons = new PaletteButton[numColors];
			
			for(int i = 0; i < numColors ; i++)
			{
				m_PaletteButtons[i] = new PaletteButton(i);
			}
		}
		
		m_bCreateSwatchTextures = false;
	}

	public void OnSwatchSelected(int swatchID)
	{
		Game.Instance.m_AudioController.PlayAudio(AudioController.eAudioClips.SelectColor);
		
		// set current working color ID
		m_PaletteController.SetWorkingID(swatchID);
		
		// set a flag in the Pattern Scene to update launch palette button
		m_PatternScene.m_bUpdatePaletteLaunchButton = true;
		
		Pattern.Instance.m_PatternLayers.NewPaletteColorSelected();
		
		// set flag to update the palette
		m_bUpdatePalette = true;

        // workaround for tablets incorrectly thinking you are dragging the game board
        Game.Log("PaletteDialog.OnSwatchSelected reseting input axes");
        Input.ResetInputAxes();


		if(!m_bPinned)
		{
			CloseDialog();
		}
	}
	
	public void OnPinnedSelected()
	{
		Game.Log("PaletteDialog.OnPinnedSelected..m_bOpen=" + m_bOpen.ToString());
		
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);

		m_bPinned = !m_bPinned;
		
		m_bUpdatePalette = true;
	}

	public bool IsDragging()
	{
		SetGameObjects();
		
		foreach(GameObject dragZone in m_PaletteDialogDragZoneButtons)
		{
			if(dragZone.GetComponent<DragPanel>().m_Dragging)
			{
				return true;
			}
		}
		
		return false;
	}


	public void OnPaletteList()
	{
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);

		foreach(GameObject panel in m_PaletteListContentPanels)
		{
			// reset any existing content
			foreach(Transform child in panel.transform)
			{
				Destroy(child.gameObject);
			}
			

			int i = 0;
			foreach(Palette palette in Game.Instance.m_PaletteController.m_Palettes)
			{
				GameObject myButtonGO = (GameObject)Instantiate(paletteListPrefabButton);
				PaletteListButton myButton = myButtonGO.GetComponent<PaletteListButton>();

				// set the text
				if(palette.GetPaletteName() == "Pattern")
				{
					myButton.paletteName.text = m_LanguageController.GetString("PALETTE_PATTERN");
					
				}
				else if(palette.GetPaletteName() == "Sepia")
				{
					myButton.paletteName.text = m_LanguageController.GetString("PALETTE_SEPIA");
				}					
				else if(palette.GetPaletteName() == "Warm")
				{
					myButton.paletteName.text = m_LanguageController.GetString("PALETTE_WARM");
				}					
				else if(palette.GetPaletteName() == "Cool")
				{
					myButton.paletteName.text = m_LanguageController.GetString("PALETTE_COOL");
				}					
				else if(palette.GetPaletteName() == "Grey")
				{
					myButton.paletteName.text = m_LanguageController.GetString("PALETTE_GREY");
				}					
				else if(palette.GetPaletteName() == "Pastel")
				{
					myButton.paletteName.text = m_LanguageController.GetString("PALETTE_PASTEL");
				}					
				else
				{
					myButton.paletteName.text = palette.GetPaletteName();
				}

				// set image
				myButton.paletteThumbnailIcon.sprite = Sprite.Create
					( palette.m_PaletteSwatch
					, new Rect(0, 0, palette.m_PaletteSwatch.width, palette.m_PaletteSwatch.height)
					, new Vector2(0,0) );
                

				myButtonGO.transform.SetParent(panel.transform);
                myButton.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);

				int n = i; // need to cache this value before it's going to go into the loop
				myButton.button.onClick.AddListener( () => {PaletteListSelected(n);} );
				++i;
			}
			
			m_PaletteSelectionMode = true;
		}	
	}


	public void PaletteListSelected(int val)
	{
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);

		m_PaletteSelectionMode = false;
		
		m_Settings.SetPaletteCurrentPaletteName(m_PaletteController.m_Palettes[val].m_PaletteName);
		
		Pattern.Instance.UpdateWorkingPalette();
		m_bCreateSwatchTextures = true;
		m_bUpdatePalette = true;
	}

}
