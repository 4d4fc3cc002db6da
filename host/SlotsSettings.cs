// The start: what the slots game's scenes and windows hold for the settings and services: the string table and the
// language from the device, the layouts' manager and the lobby's portrait and landscape layouts, the share prompts,
// the settings window (sound, language, notifications, save and restore progress, help, support, email, quit) and
// the windows it opens, and the update prompt.
using System;
using EngineLoop;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class SlotsSettings
	{
		// What the first scene holds beside the app, kept across scenes: the string table, set to the device's language.
		public static void Boot()
		{
			Obj("Localization", null, typeof(Localization), typeof(SetLanguageFromOS)).GetComponent<SetLanguageFromOS>().disableLanguageSelection = false;
		}

		// What these windows' prefabs hold beyond what Inspector fills.
		public static void Windows()
		{
			SlotsScenes.WindowSetup[typeof(SettingsWindow)] = Settings;
			SlotsScenes.WindowSetup[typeof(SaveProgressPopUp)] = w =>
			{
				Set(w.GetComponent<SaveProgressPopUp>(), "linkCodeInfoLabel", Label("Info", w));
				Dispatch(Button("Send", w, "SEND BY EMAIL"), "sendSaveProgressInfo");
				Close(w, "CLOSE");
			};
			SlotsScenes.WindowSetup[typeof(RestoreProgressPopUp)] = w =>
			{
				RestoreProgressPopUp restore = w.GetComponent<RestoreProgressPopUp>();
				Set(restore, "supportIdLabel", Input("SupportId", w, "OnSupportIdInput"));
				Set(restore, "linkCodeLabel", Input("LinkCode", w, "OnLinkCodeInput"));
				Set(restore, "errorMessage", Label("Error", w));
				Dispatch(Button("Restore", w, "RESTORE"), "sendRestoreProgressInfo");
				Close(w, "CLOSE");
			};
			SlotsScenes.WindowSetup[typeof(SuccessProgressPopup)] = w =>
			{
				Label("Message", w, "Your progress was restored.");
				Close(Button("OK", w, "OK", w, "onClickOK"), w);
			};
			SlotsScenes.WindowSetup[typeof(ErrorPopup)] = w =>
			{
				ErrorPopup error = w.GetComponent<ErrorPopup>();
				error.titleLabel = Label("Title", w);
				error.messageLabel = Label("Message", w);
				Close(w, "OK");
			};
			SlotsScenes.WindowSetup[typeof(EmailCollectionPopUp)] = w =>
			{
				EmailCollectionPopUp email = w.GetComponent<EmailCollectionPopUp>();
				Set(email, "emailInputLabel", Input("Email", w, "OnEmailLabelInput"));
				Set(email, "errorMessageLabel", Label("Error", w, "Please enter a valid email address"));
				Dispatch(Button("Update", w, "SUBMIT"), "OnClickUpdateMail");
				Close(w, "CLOSE");
			};
			SlotsScenes.WindowSetup[typeof(QuitConfirmPopup)] = w =>
			{
				Label("Question", w, "Do you want to leave the game?");
				Button("Yes", w, "YES", typeof(QuitGameButton));
				Button("No", w, "NO", w, "Cancel");
			};
			SlotsScenes.WindowSetup[typeof(UpdateAppPrompt)] = w =>
			{
				UpdateAppPrompt prompt = w.GetComponent<UpdateAppPrompt>();
				Set(prompt, "message", Label("Message", w));
				Set(prompt, "clickButton", Button("Update", w, "", w, "updateClicked").GetComponentInChildren<UILabel>());
				Set(prompt, "_closeButton", Close(w, "LATER").GetComponent<UIButtonActivate>());
			};
		}

		// The settings: the sound switch (kept in PlayerPrefs), the language list, a switch for each kind of
		// notification, and the buttons to the other windows.
		static void Settings(GameObject w)
		{
			w.AddComponent<SoundStateManager>();
			GameObject sound = Button("Sound", w, "SOUND", typeof(UICheckbox), typeof(UISavedOption));
			UICheckbox soundOn = sound.GetComponent<UICheckbox>();
			soundOn.checkSprite = Add<UISprite>("On", sound);
			soundOn.checkSprite.spriteName = "sound_on";
			soundOn.eventReceiver = w;
			soundOn.functionName = "OnSoundOnOffPressed";
			sound.GetComponent<UISavedOption>().keyName = "AudioPlaybackEnabled";

			GameObject languages = Obj("Languages", w, typeof(UIGrid), typeof(LanguageRadioButtons));
			languages.SetActive(false);
			LanguageRadioButtons list = languages.GetComponent<LanguageRadioButtons>();
			list.windowRoot = languages.transform;
			list.buttonPrefab = Engine.BuildAsset(() =>
			{
				UICheckbox language = Button("Language", null, "", typeof(UICheckbox)).GetComponent<UICheckbox>();
				language.checkSprite = Add<UISprite>("Check", language.gameObject);
				language.checkSprite.spriteName = "checked";
				return language;
			});
			Inspector.Leave(list, "closeTween");
			Button("Language", w, "LANGUAGE", typeof(UIButtonActivate)).GetComponent<UIButtonActivate>().target = languages;

			// the sliders are put in the grid on the same object, which each slider finds as its parent
			PushNotificationSliders notifications = Add<PushNotificationSliders>("Notifications", w, typeof(UIGrid));
			notifications.grid = notifications.GetComponent<UIGrid>();
			notifications.pushList.AddRange(new[] { PushNotificationSliders.UI_PUSH_TYPE.ALL, PushNotificationSliders.UI_PUSH_TYPE.BONUS_CREDITS,
				PushNotificationSliders.UI_PUSH_TYPE.EGG_HATCH, PushNotificationSliders.UI_PUSH_TYPE.HAPPY_HOUR });
			notifications.prefab = Engine.BuildAsset(() =>
			{
				UIPushSlider push = Add<UIPushSlider>("Slider", null, typeof(BoxCollider));
				push.name = Label("Name", push.gameObject);
				push.slider = push.gameObject.AddComponent<UISlider>();
				push.slider.foreground = Add<UISprite>("Fill", push.gameObject).transform;
				push.slider.eventReceiver = push.gameObject;
				push.light = Add<UISprite>("Light", push.gameObject).gameObject;
				push.light.GetComponent<UISprite>().spriteName = "light_on";
				return push.gameObject;
			});
			// the sliders stand in a column in portrait and a row in landscape
			UIGridOrientation orientation = notifications.gameObject.AddComponent<UIGridOrientation>();
			orientation.grid = notifications.grid;
			orientation.panel = notifications.gameObject.AddComponent<UIPanel>();
			orientation.landscapeView = UIGrid.Arrangement.Horizontal;
			orientation.widthLandscape = orientation.heightPortrait = 120f;
			orientation.heightLandscape = orientation.widthPortrait = 60f;
			orientation.landscapeMaxPerLine = orientation.portraitMaxPerLine = 0;
			Inspector.Leave(orientation, "dragPanel");

			// the other services' buttons, in two columns in landscape and one in portrait
			UITableOrientation services = Add<UITableOrientation>("Services", w, typeof(UITable));
			services.table = services.GetComponent<UITable>();
			services.table.padding = new Vector2(60f, 20f);
			services.landscapeColumns = 2;
			services.portraitColumns = 1;
			GameObject buttons = services.gameObject;
			Opens("SaveProgress", buttons, "SAVE PROGRESS", "SaveProgressPopUp");
			Opens("RestoreProgress", buttons, "RESTORE PROGRESS", "RestoreProgressPopUp");
			Button("FAQ", buttons, "FAQ", typeof(ButtonOpenFAQs));
			Button("Support", buttons, "CONTACT SUPPORT", typeof(ButtonOpenHelpShift));
			Set(Button("Feedback", buttons, "LEAVE FEEDBACK", typeof(OpenEmailButton)).GetComponent<OpenEmailButton>(), "SubjectDetail", "Leave Feedback");
			Opens("Subscribe", buttons, "GET NEWS BY EMAIL", "EmailCollectionPopUp");
			ConnectionlessPopupButton quit = Button("Quit", buttons, "QUIT", typeof(ConnectionlessPopupButton)).GetComponent<ConnectionlessPopupButton>();
			Set(quit, "windowType", ConnectionlessWindowType.QuitPopup);
			Set(quit, "queueTheWindow", false);
			Close(w, "CLOSE");
		}

		// The lobby's settings button, the layouts' manager and the lobby's layouts, and the share prompts.
		public static void Lobby(GameObject root, GameControlUI ui)
		{
			Obj("UISavedLayoutsManager", root, typeof(UISavedLayoutsManager));
			SettingsButton(ui);
			Obj("ViralPopupPopper", root, typeof(ViralPopupPopper));
			// the carousel stands lower and smaller in portrait, where fewer machines show around it
			BLLCreator creator = ui.GetComponentInChildren<BLLCreator>();
			UISavedLayoutTransform layout = creator.gameObject.AddComponent<UISavedLayoutTransform>();
			layout.landscapeLayout = new UISavedLayoutTransform.UISavedLayoutData();
			layout.portraitLayout = new UISavedLayoutTransform.UISavedLayoutData { position = new Vector3(0f, -120f, 0f), scale = new Vector3(0.7f, 0.7f, 0.7f) };
			creator.carousel.hideAtZPortrait = 3f;
		}

		public static void Game(GameObject root, GameControlUI ui)
		{
			SettingsButton(ui);
		}

		static void SettingsButton(GameControlUI ui)
		{
			Set(Button("Settings", ui.gameObject, "SETTINGS", typeof(ConnectionlessPopupButton)).GetComponent<ConnectionlessPopupButton>(), "windowType", ConnectionlessWindowType.SettingsWindow);
		}

		// A button that opens the window of that type over this one.
		static void Opens(string name, GameObject parent, string caption, string window)
		{
			Set(Button(name, parent, caption, typeof(OnClickEnableWindow)).GetComponent<OnClickEnableWindow>(), "windowToEnable", window);
		}

		// A text field: its label shows what the player types, which goes to function on the window when typed.
		static UILabel Input(string name, GameObject window, string function)
		{
			UIInput input = Button(name, window, null, typeof(UIInput)).GetComponent<UIInput>();
			input.label = Label("Label", input.gameObject);
			input.eventReceiver = window;
			input.functionName = function;
			return input.label;
		}

		// A button that raises the global event that the window listens for.
		static void Dispatch(GameObject button, string eventName)
		{
			OnClickDispatchEvent dispatch = button.AddComponent<OnClickDispatchEvent>();
			Set(dispatch, "eventName", eventName);
			Set(dispatch, "local", false);
		}
	}
}
