// The start: the blackjack app's scene ("Blackjack") as its Unity project held it: the app, the table's HUD
// (credits, level and experience, the timed bonus) and the popup windows that it shares with the slots game.
using EngineLoop;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class BlackjackScenes
	{
		public const string Table = "Blackjack";
		const string Folder = "game/Blackjack/";

		public static string Register()
		{
			Inspector.Asset<GameColorTheme>(Folder + "GameColorTheme");
			SlotsScenes.CurrencyTheme(Folder);
			SlotsScenes.Common();
			Engine.RegisterScene(Table, BuildTable);
			return Table;
		}

		// The app, kept across scenes, as the first scene holds it.
		public static void Boot()
		{
			Obj(BlackjackApp.GAME_OBJECT_NAME, null, typeof(BlackjackApp));
		}

		static void BuildTable()
		{
			GameObject root = SlotsScenes.Root();
			Obj("Table", root, typeof(Blackjack));
			ResourceManager hud = Add<ResourceManager>("HUD", root);
			hud.expLevel = Label("Level", hud.gameObject);
			hud.expProgress = Label("Experience", hud.gameObject);
			SlotsScenes.Credits(hud.gameObject);
			BonusCollectEffect bonus = Add<BonusCollectEffect>("Bonus", hud.gameObject);
			GameObject collect = Button("Collect", bonus.gameObject, null, bonus.gameObject, "collectBonus");
			bonus.buttonCollider = collect.GetComponent<Collider>();
			bonus.collectButtonLabel = Label("Label", collect);
			bonus.topCollectButtonLabel = Label("Timer", bonus.gameObject);
			bonus.amountLabel = Label("Amount", bonus.gameObject);
			Inspector.FillTree(root);
			Hide(hud, "rankUpEffect", "sideBetPanel", "insurancePanel", "sideBetEffectPanel", "insuranceWinEffectPanel", "chipScoreEffect",
				"topUpChipsSlideDown", "levelUpEffect", "clubFrctionless", "InviteGroupPopup");
			Hide(bonus, "loginBonusWindow");
		}
	}
}
