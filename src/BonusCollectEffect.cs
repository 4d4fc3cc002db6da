/*
 * Runs a periodic credit bonus panel that switches between a countdown to the next bonus and a
 * collect state showing the pending reward. Once the player data is ready, Update refreshes the
 * display every thirtieth frame. Collecting grants the credits, stamps and saves the collection
 * time, sends tracking events and schedules a local notification. It then tweens the amount label
 * down to zero and closes the login bonus window. Every fifth collection pays triple, and the pips
 * show progress toward it, while currentState keeps a click in the timer state from paying
 * anything.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using pririto.plugins;

public class BonusCollectEffect : MonoBehaviour
    {
        /// <summary>
        /// Refresh interval in seconds, halved when the stored half-bonus flag is 1 or the
        /// bonus-every-2-hours special is active; integer division rounds down, so an interval of
        /// 3601 would become 1800.
        /// </summary>
        public static int BonusRefresh { get {
                if (PlayerPrefs.GetInt("player_half_bonus_time", 0) == 1 || SpecialsManager.IsActive(SpecialsManager.bonus_each_2_hours))
                    return Economy.periodicIntervalSeconds / 2;
                else return Economy.periodicIntervalSeconds;
            } }
        /// <summary>
        /// Base reward for one collection: the periodic credit bonus plus the chosen increase,
        /// doubled while the double-bonus special is active; the triple mega multiplier is applied
        /// on top of this by the callers.
        /// </summary>
        public static int CreditsBonus { get {
                var temp = Economy.periodicCreditBonus + ChooseBonusReward.BonusIncreaseAmount;
                if(SpecialsManager.IsActive(SpecialsManager.double_bonus_collect))
                    temp = temp * 2;
                return temp;
            } } 
        
	    private const string TIMER_STATE 	= "timer";
	    /// <summary>
	    /// Besides naming the state, this string is the localization key for the collect button
	    /// text.
	    /// </summary>
	    private const string COLLECT_STATE 	= "collect";

        public Collider buttonCollider;
        public ParticleSystem particleSystem;
        public UILabel amountLabel;
        public UILabel topCollectButtonLabel;
        public UILabel collectButtonLabel;
        public float duration = 2;
        public bool ignoreTimeScale;
        public iTween.EaseType easeType = iTween.EaseType.easeOutExpo;
        public int emitOnceEvery = 10;
        
        public GameObject[] pips;
        public UILabel megaBonusUntil;
        public GameObject loginBonusWindow;

        private int currentFrame = 1;
        /// <summary>
        /// Update redraws only on frames whose frame count is a multiple of this, so with 30 the
        /// display refreshes every thirtieth frame.
        /// </summary>
        private int frameSkipper = 30;
        /// <summary>
        /// Reward shown in the collect state, computed by updateDisplay; CountDown uses it as the
        /// start value of the label tween.
        /// </summary>
        private int rewardAmount;
		/// <summary>
		/// Last integer at which a particle was emitted during the countdown, so one value never
		/// emits twice.
		/// </summary>
		private int previousAmount;
		private string currentState = string.Empty;
		
		public string bonusText= "NEXT BONUS IN\n";
		
        /// <summary>
        /// Makes initialize run only once and keeps Update idle until the player data has arrived.
        /// </summary>
        private bool initialized = false;
        private bool clicked = false;
        private DateTime lastCollected;
        
        
        
        /// <summary>
        /// Seeds from the player's stored collection time and starts in the timer state, leaving
        /// updateDisplay to switch to collect if the interval has already passed; it then
        /// subscribes to window-update notifications.
        /// </summary>
        public void initialize() {
            if (this.initialized) return;  
            this.initialized = true;
            lastCollected = App.Player.last_daily_credits;
            currentState = TIMER_STATE;
            updateDisplay();
            NotificationCenter.DefaultCenter.AddObserver(this, "BONUS_COLLECT_WINDOW_UPDATE");
        }

        void Awake()
        {
            // Subscribing here means the later OnDataReady notification is what triggers
            // initialize.
            NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
        }

        private void OnDataReady()
        {
            this.initialize();
        }
                
        /// <summary>
        /// Setting the timer state before paying blocks a second payout from repeated clicks.
        /// CountDown still sees the rewardAmount computed before this collection, and updateDisplay
        /// then reads the fresh timestamp and returns to the countdown.
        /// </summary>
        public void collectBonus() {
			if(currentState == TIMER_STATE) return;
			currentState = TIMER_STATE;
			
            collectCredits();
            CountDown();
            updateDisplay();
        }

        private void collectCredits() {
            if (App.Storage == null)
            {
                Debug.LogError("Investigating issue #481. Attempting to collect credits with null App.DataHandler!");
                return;
            }
            else if (BlackjackApp.Data == null)
            {
                Debug.LogError("Investigating issue #481. Attempting to collect credits with null BlackjackApp.Data!");
                return;
            }

            var player = App.Player;
            player.bonuses_collected += 1;
            // The counter is incremented first, so the 5th, 10th, 15th collection pays triple; for
            // example, going from 4 to 5 gives 5 % 5 == 0.
            int amount = CreditsBonus * (player.bonuses_collected % 5 == 0 ? 3 : 1);
            string eventType = Events.PERIODIC_CREDITS;
            // A tripled amount differs from the base, so it is tracked as a mega bonus instead of
            // a periodic one.
            if(amount != CreditsBonus)
                eventType = Events.MEGABONUS_CREDITS;

            player.AddCredits(amount);
            GeneralBonusCollectWindow.setDailyGoalFlag();
			
			
            // Writing the same timestamp to the field and the player before saving makes the next
            // updateDisplay count from this moment.
            this.lastCollected = player.last_daily_credits = DateTime.UtcNow;
            player.SaveState();
			
            Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("Amount",amount.ToString());
			App.Tracker.track(Events.BONUS_COLLECTED, parameters);
			
            Dictionary<string, object> parameters1 = new Dictionary<string, object>();
			parameters1.Add("Amount",amount.ToString());
			App.Tracker.track(eventType, parameters1);
			
			
			
			Dictionary<string,object> parameters2 = new Dictionary<string, object>();
			parameters2.Add("successful","1");
			parameters2.Add("currencyEarned", amount.ToString());
			parameters2.Add("currencyBalance", player.credits.ToString().ToString());
			parameters2.Add("remarks","Daily Bonus");
			App.Tracker.track(Events.SOGAMO_TOPUP, parameters2);
			
			
            NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
            // The reminder fires five seconds after the next bonus becomes available.
            LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds(BonusRefresh + 5));
            Blackjack.recalcBetAmounts();
        }

        /// <summary>
        /// Compares the time since the last collection with the refresh interval; a positive excess
        /// means the bonus is ready. For example, with a 3600 s interval and a collection 3700 s
        /// ago, the excess is 100, so it enters the collect state.
        /// </summary>
        private void updateDisplay() {
            var player = App.Player;
            lastCollected = player.last_daily_credits;
            var ts = DateTime.UtcNow - lastCollected;
            var secondsLeft = (ts.TotalSeconds - BonusRefresh);
            if (secondsLeft > 0) {
			
				currentState = COLLECT_STATE;
			
				topCollectButtonLabel.text = collectButtonLabel.text = Localization.Localize(COLLECT_STATE);
                // Runs on every refresh while in the collect state, each time starting a
                // one-second delayed open of the login window.
                StartCoroutine(yieldOpenWindow(1.0f));
                
                // Collections so far modulo 5; the next one is the mega bonus when this is 4, and
                // then all five pips are lit so SetPips shows the ready text.
                int bonusCount = player.bonuses_collected % 5;
                rewardAmount = CreditsBonus * (((bonusCount + 1) % 5 == 0) ? 3 : 1);
				    
                amountLabel.text = rewardAmount.ToString();
                SetPips((bonusCount == 4) ? 5 : bonusCount);
                ButtonColliderActive(true);
            } else {
                 if(currentState != TIMER_STATE)
                 {
						currentState = TIMER_STATE;
                 }
                    // Remaining time is last collection plus interval minus now, shown as h:mm:ss,
                    // for example 1:05:09.
                    var nextBonus = lastCollected.AddSeconds(BonusRefresh);
                    var next = nextBonus - DateTime.UtcNow;
                    topCollectButtonLabel.text = collectButtonLabel.text = next.Hours + ":" + next.Minutes.ToString("00") + ":" + next.Seconds.ToString("00");
                    amountLabel.text = Localization.Localize("collected");
                SetPips(player.bonuses_collected%5);
            }
        }
        
        void Update()
        {
            if (!this.initialized) return;
            if (Time.frameCount%frameSkipper == 0) {
                updateDisplay();
            }
        }
        
        void BONUS_COLLECT_WINDOW_UPDATE() {
				// If the panel is still in the timer state after the refresh, the window closes
				// 2.5 s later.
				updateDisplay(); // to update pips otherwise it won't update until next update frame
				if(currentState == TIMER_STATE) {
					StartCoroutine(yieldCloseWindow(2.5f));
				}
		} 
        
        void OnEnable() {
            ButtonColliderActive(true);
        }

        /// <summary>
        /// Disables the button and has iTween run from rewardAmount to 0 over duration, calling
        /// UpdateAmountLabel each step and CountDownOnComplete at the end, which closes the window
        /// 2.5 s later.
        /// </summary>
        public void CountDown() {
			ButtonColliderActive(false);
		    int amount = rewardAmount;
            previousAmount = rewardAmount;
            Hashtable hash = new Hashtable();
            hash.Add("from", amount);
            hash.Add("to", 0);
            hash.Add("time", duration);
            hash.Add("eastype", easeType);
            hash.Add("ignoretimescale", ignoreTimeScale);
            hash.Add("onupdate", "UpdateAmountLabel");
            hash.Add("onupdateparams", amount);
            hash.Add("oncomplete", "CountDownOnComplete");
            iTween.ValueTo(gameObject, hash);
        }
        
        void ShowLoginBonus(bool isActive) {
            if(loginBonusWindow != null)
                NGUITools.SetActive(loginBonusWindow, isActive);
        }
        
        void CountDownOnComplete() {
            StartCoroutine(yieldCloseWindow(2.5f));
        }
        
        IEnumerator yieldOpenWindow(float delay) {
            yield return new WaitForSeconds(delay);
			ShowLoginBonus(true);
        }
        
        /// <summary>
        /// After the delay it hides the login window, then opens the standalone watch-videos popup
        /// when video rewards are available and the feature is unlocked.
        /// </summary>
        IEnumerator yieldCloseWindow(float delay) {
            yield return new WaitForSeconds(delay);
			ShowLoginBonus(false);
            if (AdsWrapper.VideoRewardsAvailable() && FeatureLocker.IsFeatureUnlocked("WATCH VIDEOS", 3))
            {
                ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>(WindowDepths.DEPTH_128, true);
            }
        }
        
        /// <summary>
        /// Lights the first amount pips and hides the rest. The caption reads ready at 5 and
        /// otherwise shows the remaining count, so 2 lit pips show 3 until the mega bonus.
        /// </summary>
        public void SetPips(int amount) {
            for(int i=0;i<pips.Length;i++) {
                if(i < amount) pips[i].SetActive(true);
                else pips[i].SetActive(false);
            }
            megaBonusUntil.text = (5-amount) == 0 ? Localization.Localize("ready_Mega_Bonus") : string.Format(Localization.Localize("until_Mega_Bonus"), (5-amount).ToString());
        }
        
        /// <summary>
        /// Truncates the tween value and emits one particle whenever the integer lands on a new
        /// multiple of emitOnceEvery. With emitOnceEvery 10, the values 30, 20, 10 and 0 each emit
        /// once, and at zero or below the text becomes the collected label.
        /// </summary>
        void UpdateAmountLabel(float value) {
            int amount = (int)value;
            amountLabel.text = amount.ToString();
            if(previousAmount != amount && amount%emitOnceEvery == 0) {
                ShootParticle(1);
                previousAmount = amount;
            }
            if(amount <= 0)
                amountLabel.text = Localization.Localize("collected");
        }
        
        void ShootParticle(int count) {
            particleSystem.Emit(count);
        }
        
        void ButtonColliderActive(bool isActive)
        {
            buttonCollider.enabled = isActive;
        }
        
}
