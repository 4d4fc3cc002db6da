// The start: the debug panels that both programs' scenes hold, as their Unity project held them. The scripted
// panel's instantiator (every scene) loads the panel from Resources, the blackjack table's trigger box holds the
// immediate-mode panel; both open only on the studio's devices or in the editor, which this machine is not.
using System;
using EngineLoop;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class DebugPanels
	{
		const string Folder = "Prefabs/DebugTweakPanel/Scripted/";

		// The scripted panel and the parts that it builds itself from.
		public static void Register()
		{
			Part("prefabs/DebugButton", go =>
			{
				go.AddComponent<BoxCollider>();
				Add<UISprite>("Background", go);
				Label("Label", go);
			});
			Part("prefabs/ScriptedLabel_Default", go => { go.AddComponent<UILabel>(); go.AddComponent<ScriptedLabel>(); });
			Part("prefabs/ScriptedCheckbox", go =>
			{
				go.AddComponent<BoxCollider>();
				go.AddComponent<ScriptedCheckbox>().Checkbox.checkSprite = Add<UISprite>("Check", go);
			});
			Part("prefabs/ScriptedSprite_Common_UI", go => go.AddComponent<ScriptedSprite>());
			Part("prefabs/ScriptedCollapsibleSection", go =>
			{
				ScriptedCollapsibleSection section = go.AddComponent<ScriptedCollapsibleSection>();
				GameObject header = Button("Header", go, null);
				section.SectionLabel = Label("Label", header);
				CollapsableSection collapsable = section.CollapsableSection;
				collapsable.headerToggle = header.GetComponent<Collider>();
				collapsable.contentsTable = Add<UITable>("Contents", go);
				collapsable.toggleActive = collapsable.contentsTable.transform;
				Parent(section, collapsable.contentsTable.transform);
			});
			// the floating HUDs show when their buttons are pressed
			Part("prefabs/ScriptedFloatingHUD", go =>
			{
				ScriptedFloatingHud hud = go.AddComponent<ScriptedFloatingHud>();
				hud.windowTitle = Label("Title", go);
				hud.table = Add<UITable>("Table", go);
				hud.label = Label("Label", hud.table.gameObject);
				go.SetActive(false);
			});
			Part("ScriptedDebugPanel", go =>
			{
				ScriptedDebugPanel panel = go.AddComponent<ScriptedDebugPanel>();
				ScriptedDebugPanelContent content = go.AddComponent<ScriptedDebugPanelContent>();
				go.AddComponent<DateTimeCheat>();
				panel.content = content;
				panel.camera = Add<UICamera>("Camera", go, typeof(Camera));
				panel.draggableRoot = Obj("Root", go).transform;
				panel.draggablePanel = Add<UIDraggablePanel>("Panel", panel.draggableRoot.gameObject, typeof(UIPanel));
				panel.cancelBG = Button("Cancel", go, null);
				Parent(content, Add<UITable>("Contents", panel.draggablePanel.gameObject).transform);
				content.OtherDebugsParent = Obj("OtherDebugs", go).transform;
				Inspector.FillTree(go);
				// the selectors, the info panels and the exit countdown show when their buttons are pressed
				foreach (Component c in new Component[] { content.levelSelector, content.languageSelector, content.debugFPSPanel, content.debugMemoryPanel,
					content.debugInfoPanel, content.debugSlotsEngine, content.debugLastHit, content.debugQueuedWindowsPanel, content.levelCamera })
					c.gameObject.SetActive(false);
				Hide(content, "exitingAppWindow");
			});
		}

		// A prefab under the scripted panel's folder in Resources.
		static void Part(string path, Action<GameObject> setup)
		{
			Engine.BuildAsset(() =>
			{
				GameObject go = new GameObject(System.IO.Path.GetFileName(path));
				setup(go);
				Inspector.FillTree(go);
				Engine.RegisterResource(Folder + path, go);
				return go;
			});
		}

		// where a scripted part puts what it builds
		static void Parent(ScriptedUI ui, Transform parent)
		{
			typeof(ScriptedUI).GetField("uiParent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ui, parent);
		}

		// What every scene holds: the scripted panel's instantiator.
		public static void Scene(GameObject root)
		{
			Obj("ScriptedDebugPanelInstantiator", root, typeof(ScriptedDebugPanelInstantiator));
		}

		// The blackjack table's: the instantiator, and the trigger box whose double tap shows the immediate-mode panel.
		public static void Blackjack(GameObject root)
		{
			Scene(root);
			DebugGameTriggerBox trigger = Add<DebugGameTriggerBox>("DebugTrigger", root, typeof(BoxCollider));
			trigger.debugObject = Obj("DebugGame", trigger.gameObject, typeof(DebugGame), typeof(DebugConfirmPopup));
			DebugGame game = trigger.debugObject.GetComponent<DebugGame>();
			game.debugCP = trigger.debugObject.GetComponent<DebugConfirmPopup>();
			game.togglables = new GameObject[0];
			trigger.FPSPanel = Obj("FPS", trigger.gameObject);
			trigger.FPSPanel.SetActive(false);
		}
	}
}
