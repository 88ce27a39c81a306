// The host's scene table: scenes are engine files and are not rebuilt, so each row makes the objects that
// the game's code expects in that scene (build index = Game.eScenes value): the scene's own script with the
// components the code fetches from the same object, the objects the code finds by name to do its work, and
// the inspector fields the code uses without a check.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static readonly string[] Names =
	{
		"IntroVideo", "HomeScene", "ChoosePatternScene", "ModeScene", "PaintScene", "SetsScene", "OptionsScene",
		"InfoScene", "StoreScene", "JalvirioPlayPC1Scene", "JalvirioPlayPC2Scene", "HelpHomeScene",
		"HelpChoosePatternScene", "HelpModeScene", "HelpPaintScene", "HelpOptionsScene", "HelpStoreScene"
	};

	static readonly Type[][] Scripts =
	{
		new[] { typeof(IntroVideo) },
		new[] { typeof(HomeScene), typeof(NavigationPanel) },
		new[] { typeof(ChoosePatternScene), typeof(NavigationPanel) },
		new[] { typeof(ModeScene), typeof(YesNoDialog), typeof(NavigationPanel) },
		new[] { typeof(PaintScene), typeof(PaletteDialog), typeof(YesNoDialog), typeof(LoadingProgressDialog),
			typeof(GalleryController), typeof(EmailController), typeof(TwitterController), typeof(FacebookController), typeof(NavigationPanel) },
		new[] { typeof(SetsScene), typeof(NavigationPanel) },
		new[] { typeof(OptionsScene), typeof(NavigationPanel) },
		new[] { typeof(InfoScene), typeof(NavigationPanel) },
		new[] { typeof(StoreScene), typeof(NavigationPanel) },
		new[] { typeof(JalvirioPlayPC1Scene), typeof(NavigationPanel) },
		new[] { typeof(JalvirioPlayPC2Scene), typeof(NavigationPanel) },
		new[] { typeof(HelpHomeScene), typeof(NavigationPanel) },
		new[] { typeof(HelpChoosePatternScene), typeof(NavigationPanel) },
		new[] { typeof(HelpModeScene), typeof(NavigationPanel) },
		new[] { typeof(HelpPaintScene), typeof(NavigationPanel) },
		new[] { typeof(HelpOptionsScene), typeof(NavigationPanel) },
		new[] { typeof(HelpStoreScene), typeof(NavigationPanel) },
	};

	public static void Register()
	{
		Engine.SceneNames = Names;
		Engine.BuildScene = Build;
	}

	/// <summary>A UI object in screen pixels: its centre and size.</summary>
	static GameObject UIObject(string name, Transform parent, float x, float y, float w, float h)
	{
		GameObject go = new GameObject(name);
		RectTransform rect = go.AddComponent<RectTransform>();
		rect.SetParent(parent, false);
		rect.localPosition = new Vector3(x, y, 0);
		rect.sizeDelta = new Vector2(w, h);
		return go;
	}

	/// <summary>A list entry prefab: kept out of the scene, instantiated by the scene script.</summary>
	static GameObject Prefab(string name, Type component)
	{
		GameObject go = UIObject(name, null, 0, 0, 400, 100);
		Component item = go.AddComponent(component);
		foreach (var field in component.GetFields())
		{
			if (!typeof(Component).IsAssignableFrom(field.FieldType)) continue;
			GameObject child = UIObject(field.Name, go.transform, 0, 0, 100, 30);
			if (field.FieldType == typeof(Button)) child.AddComponent<Image>();
			field.SetValue(item, child.AddComponent(field.FieldType));
		}
		foreach (Transform part in go.GetComponentsInChildren<Transform>(true)) Engine.Objects.Remove(part.gameObject);
		return go;
	}

	static void Build(int index)
	{
		GameObject canvas = UIObject("Canvas", null, 0, 0, Screen.width, Screen.height);
		canvas.AddComponent<Canvas>();
		GameObject scene = new GameObject(Names[index]);
		scene.SetActive(false);
		foreach (Type script in Scripts[index]) scene.AddComponent(script);

		switch ((Game.eScenes)index)
		{
			case Game.eScenes.PAINT_SCENE:
				GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
				camera.AddComponent<Camera>();
				camera.AddComponent<JalvirioCamera>();
				camera.AddComponent<PaintSceneInput>();
				// the painting area: the screen below a 64 pixel top bar and above a 96 pixel bottom bar
				UIObject("InputRegion", canvas.transform, Screen.width / 2f, 96 + (Screen.height - 160) / 2f, Screen.width, Screen.height - 160);
				scene.GetComponent<PaintScene>().m_StartNumbertexture = new Texture2D(64, 64);
				// the Creative palette list: the panel that receives one entry per palette, and the entry prefab
				UIObject("PaletteListContentPanel", canvas.transform, Screen.width / 2f, Screen.height / 2f, 400, 600);
				scene.GetComponent<PaletteDialog>().paletteListPrefabButton = Prefab("PaletteListItem", typeof(PaletteListButton));
				break;
			case Game.eScenes.MODE_SCENE:
				// the lock images: each lies over its mode's buttons and takes their taps while it is shown
				for (int mode = 0; mode < Game.NUM_GAME_MODES; mode++)
					UIObject("Locked" + mode + "Image", canvas.transform, Screen.width / 2f, Screen.height / 2f, 200, 100).AddComponent<Image>();
				break;
			case Game.eScenes.INFO_SCENE:
				// the line that shows a share's result
				UIObject("StatusText", canvas.transform, Screen.width / 2f, 32, Screen.width, 30).AddComponent<Text>();
				break;
			case Game.eScenes.OPTIONS_SCENE:
				// the volume sliders: the screen pushes the stored (or reset) volumes into them and they pass them on
				OptionsScene options = scene.GetComponent<OptionsScene>();
				Slider music = UIObject("BackgroundMusicSlider", canvas.transform, 0, 0, 200, 30).AddComponent<Slider>();
				music.maxValue = 100;
				music.onValueChanged.AddListener(options.OnBackgroundMusicVolume);
				Slider effects = UIObject("SoundEffectsSlider", canvas.transform, 0, 0, 200, 30).AddComponent<Slider>();
				effects.maxValue = 100;
				effects.onValueChanged.AddListener(options.OnSoundFxVolume);
				break;
			case Game.eScenes.SETS_SCENE:
				UIObject("SetsContentPanel", canvas.transform, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height);
				scene.GetComponent<SetsScene>().m_SetListPrefabButton = Prefab("SetListButton", typeof(SetListButton));
				break;
			case Game.eScenes.STORE_SCENE:
				UIObject("SetsContentPanel", canvas.transform, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height);
				scene.GetComponent<StoreScene>().m_StoreListPrefabButton = Prefab("StoreSetListItem", typeof(StoreSetListItem));
				break;
		}
		scene.SetActive(true);
	}
}
