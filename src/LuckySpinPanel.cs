/*
 * Drives the lucky spin wheel screen: it builds the wheel's prize tiers and a ring of rim lights,
 * shows a countdown to the next spin that updates every second, and plays the handle, wheel,
 * jackpot and grand-prize animations. Presses on the handle or spin button go to the
 * LuckySpinStateMgr service. That service reports back through notify with string event types, and
 * notify routes each one to a handler that starts the spin, shows rewards and notices, or closes
 * the panel. Pending reward animations are counted in m_activeAnims, and CanClose refuses to close
 * while any are running or the wheel is spinning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimenex.Resources;
using UnityEngine;
using ValleRia;
using ZENLALIA;
using ZENLALIA.Flow;
using ValleRia.Logging;
using ValleRia.Events;
using ValleRia.Tick;
using ValleRia.Actions;

public class LuckySpinPanel : AbstractPanel, IEventReceiver {
	public UIButton m_spinWheelBtn;

	public GameObject m_handleObj;

	public GameObject m_wheel;

	public LongTimeRollerPanel m_countdown;

	public UISprite m_grandPrize;

	public UIGrid m_grandPrizeProgress;
	public UISprite m_grandPrizeHatch;
	public UISprite m_grandPrizeInnerShadow;

	public UIGrid m_jackpotPrizeGrid;

	public UIWidget m_apertureWidget;

	public UIButton m_backBtn;

	public UIWidget m_lightsContainer;

	public AudioClip snd_spinHandle;
	public AudioClip snd_spinWheel;
	public AudioClip snd_jackpotAperture;
	public AudioClip snd_prizeReward;
	public AudioClip snd_grandPrizeReward;
	public AudioClip snd_grandPrizeLight;
	public AudioClip snd_grandPrizeHatch;

	//PRIVATE
	private TickReceiver m_countdownInterval;
	/// <summary>
	/// Rim light sprites, 28 in all: one for each of the 32 arc slots except the four tier slices.
	/// Every wheel light sequence runs over this list.
	/// </summary>
	private List<UISprite> m_wheelLights;

	private LuckySpinWheelInfo m_wheelModel;
	private WheelView m_wheelView;
	private Aperture m_aperture;

	private ILightSequence m_wheelLightsSeq;
	private ILightSequence m_grandPrizeLightsSeq;

	/// <summary>
	/// Set once a prize is collected. From then on, UpdateCountdown closes the panel by itself as
	/// soon as the next spin becomes available.
	/// </summary>
	private bool m_alreadyCollectedPrize;
	/// <summary>
	/// Number of reward animations still playing. CanClose refuses to close while this is above
	/// zero, so each increment must be matched by a later DecreaseActiveAnims.
	/// </summary>
	private int m_activeAnims;

	//---------- PUBLIC

	public void Init() {
		InitPanel();
	}

	//---------- PROTECTED

	protected override void InitializeCustom() {
		m_alreadyCollectedPrize = false;
		m_activeAnims = 0;

		m_wheelModel = LuckySpinUtils.GetWheel();
		m_wheelLightsSeq = null;
		m_grandPrizeLightsSeq = null;

		// The order of these calls matters: the aperture and rim lights must exist before
		// UpdateWheelLights runs a sequence over them. PopulateWheel creates m_wheelView, which
		// later spins and prize lookups use.
		SetupReferences();
		CreateWheelLights();
		RegisterHandlers();
		PopulateWheel();
		UpdateWheelLights();
		StartCountdown();
		StateMgr.AddListener(this);
	}

	void SetupReferences() {
		List<UISprite> apertureSprites = new List<UISprite>();
		// Every child of the aperture widget is expected to carry a UISprite. A child without one
		// adds null to the list.
		for (int i = 0; i < m_apertureWidget.transform.childCount; i++) {
			apertureSprites.Add(m_apertureWidget.transform.GetChild(i).GetComponent<UISprite>());
		}

		m_aperture = new Aperture(apertureSprites);

		// The jackpot prize stays hidden until RevealJackpot shows it.
		m_jackpotPrizeGrid.gameObject.SetActive(false);
	}

	void CreateWheelLights() {
		m_wheelLights = new List<UISprite>();
		var tierSlices = new List<int>() {
			0, 8, 16, 24
		};

		// Of the 32 slots, indices 0, 8, 16 and 24 are skipped, so 28 lights are created. Each
		// starts fully transparent until a sequence lights it.
		for (int i = 0; i < 32; i++) {
			if (tierSlices.Contains(i)) continue;

			GameObject l = CreateLight(m_lightsContainer.gameObject);
			l.transform.localPosition = GetPositionOnArc(i, 32);

			UISprite s = l.GetComponent<UISprite>();

			s.alpha = 0f;
			m_wheelLights.Add(s);
		}
	}

	Vector3 GetPositionOnArc(int _sliceIndex, int _totalSlices) {
		float r = 240.8f;
		// Turns the slice index into an angle as a fraction of a full turn. For example, index 1
		// of 32 gives 2π/32 ≈ 0.196 rad.
		float p = 2 * (float)Math.PI * ((float)_sliceIndex / _totalSlices);

		// Index 0 lands at the top, at (1, 240.8). Because x uses sin(-p), increasing indices move
		// counter-clockwise: index 8 gives x = -240.8 + 1 = -239.8 and y = 0. The +1 shifts every
		// light one unit right.
		return new Vector3(
			(r * Mathf.Sin(-p)) + 1.0f,
			(r * Mathf.Cos(p)), 0.0f);
	}

	[Obsolete]
	void CheckAutoSpin() {
	}
	
	void RegisterHandlers() {
		m_backBtn.onTouchOff.Add(new EventDelegate(this, "OnBackBtnPressed"));
		m_spinWheelBtn.onTouchOff.Add(new EventDelegate(this, "OnSpinWheelBtnPressed"));
		// The handle and the spin button share one handler, so pulling the handle and tapping the
		// button act the same.
		m_handleObj.GetComponent<UIButton>().onTouchOff.Add(new EventDelegate(this, "OnSpinWheelBtnPressed"));
	}

	void PopulateWheel() {
		LuckySpinWheelViewInfo infoView = new LuckySpinWheelViewInfo(m_wheelModel);

		foreach (WheelTierView tier in infoView.Tiers) {
			CreateTier(tier);
		}

		// WheelView is built after the tier widgets have been added under m_wheel.
		m_wheelView = new WheelView(infoView, m_wheel);
	}

	//------------------------------

	void ClearWheelLights() {
		if (m_wheelLightsSeq != null) {
			m_wheelLightsSeq.Stop();
			m_wheelLightsSeq = null;
		}
	}

	/// <summary>
	/// Lights are only started while a spin is allowed and the wheel is known. This runs on every
	/// countdown tick, so the null check keeps an already running sequence from being restarted
	/// each second.
	/// </summary>
	void UpdateWheelLights() {
		if (StateMgr.CanSpinNow) {
			var currState = StateMgr.CurrentState;

			if (currState == LuckySpinState.WheelKnown) {

				if (m_wheelLightsSeq == null) {
					m_wheelLightsSeq = LightSequenceFactory.GetSpinAvailableSeq();

					ExecuteCurrentWheelLightsSequence();
				}
			}
		}
	}

	/// <summary>
	/// The previous sequence is stopped before a new one is started, so two sequences never animate
	/// the same sprites at once.
	/// </summary>
	void RunSpinningWheelLights() {
		ClearWheelLights();

		m_wheelLightsSeq = LightSequenceFactory.GetWheelSpinningSeq();

		ExecuteCurrentWheelLightsSequence();
	}

	void RunPrizeCollectedWheelLights() {
		ClearWheelLights();

		m_wheelLightsSeq = LightSequenceFactory.GetPrizeCollectedSeq();

		ExecuteCurrentWheelLightsSequence();
	}

	void RunGrandPrizeCollectedWheelLights() {
		// The grand-prize lights use their own sequence field, separate from the rim lights, and
		// run over the grand prize progress sprites.
		if (m_grandPrizeLightsSeq != null) {
			m_grandPrizeLightsSeq.Stop();
			m_grandPrizeLightsSeq = null;
		}

		m_grandPrizeLightsSeq = LightSequenceFactory.GetGrandPrizeCollectedSeq();

		m_grandPrizeLightsSeq.Run(GetGrandPrizeLights());
	}

	void ExecuteCurrentWheelLightsSequence() {
		m_wheelLightsSeq.Run(LightSequenceUtils.GetListFromNGUISprites(m_wheelLights));
	}

	List<ILightSprite> GetGrandPrizeLights() {
		return LightSequenceUtils.GetListFromNGUIRects(m_grandPrizeProgress.GetChildList().ConvertAll<UIRect>(item => item.GetComponent<UISprite>())).
					ToList();
	}

	//------------------------------

	void StartCountdown() {
		m_countdown.Initialize();

		// The old interval is removed before a new one is set, so calling this again does not
		// stack several one-second ticks.
		TickHelper.RemoveReceiver(m_countdownInterval);
		m_countdownInterval = TickHelper.SetInterval(TimeSpan.FromSeconds(1), UpdateCountdown);

		// Called once right away so the time shows at once instead of after the first one-second
		// tick.
		UpdateCountdown();
	}

	void UpdateCountdown(float _dt = 0) {
		m_countdown.ShowTime(StateMgr.TimeToNextSpin);

		UpdateWheelLights();

		// The panel closes by itself only after a prize has been taken in this session and the
		// wait for the next spin has reached zero.
		if (m_alreadyCollectedPrize && StateMgr.TimeToNextSpin <= TimeSpan.Zero) {
			Close("auto");
		}
	}

	//------------------------------

	protected override void EnableCustom() {
		UpdateAll();

		SetupGrandPrizeIcon();

		// The guided game flow service is notified after the progress display and grand prize icon
		// are set up.
		ValleRia.Application.ServicesByType.GetService<IGuidedGameFlow>().
									OnLuckySpinPanelOpened().Execute();
	}

	protected override bool CanClose() {
		// Closing is blocked while the wheel is spinning or while any reward animation counted in
		// m_activeAnims is still pending.
		return StateMgr.CurrentState != LuckySpinState.Spinning && m_activeAnims <= 0;
	}
	
	void SetupGrandPrizeIcon() {
		LuckySpinGrandPrizeInfo grandPrize = StateMgr.GrandPrize;

		m_grandPrize.spriteName = GetGrandPrizeSpriteName(grandPrize);
		m_grandPrize.MakePixelPerfectAndAdapt();
	}
	
	//------------------------------

	void PlayHandleAnim(IAction _onComplete) {
		SoundManager.instance.PlaySoundOnce(snd_spinHandle);

		// The handle cycles through frames 1, 2, 3, 2, 1, 0, each held 0.05 s, so _onComplete runs
		// about 0.3 s after the pull starts.
		var a = new SequencialCompositeAction();
		
		UISprite sprite = m_handleObj.transform.GetComponentInChildren<UISprite>();

		a.Add(new DelegateAction(() => sprite.spriteName = "handle_1"));
		a.Add(new Delay(0.05f));
		a.Add(new DelegateAction(() => sprite.spriteName = "handle_2"));
		a.Add(new Delay(0.05f));
		a.Add(new DelegateAction(() => sprite.spriteName = "handle_3"));
		a.Add(new Delay(0.05f));
		a.Add(new DelegateAction(() => sprite.spriteName = "handle_2"));
		a.Add(new Delay(0.05f));
		a.Add(new DelegateAction(() => sprite.spriteName = "handle_1"));
		a.Add(new Delay(0.05f));
		a.Add(new DelegateAction(() => sprite.spriteName = "handle_0"));
		a.Add(new Delay(0.05f));
		
		a.AddIfNotNull(_onComplete);

		a.Execute();
	}

	void HandleSpinNotAvailableYet() {
		TimeSpan remaining = StateMgr.TimeToNextSpin;
		var key = "lucky_spin_not_available_yet";

		ActionFactory.CreateShowNotificationPanel(string.Format(TextManager.Translate(key),
				TimeUtils.GetShortRemainingTime(remaining)),
				TextManager.Translate("btnOK")).Execute();

		// Removes the invisible block that OnSpinWheelBtnPressed put up, since no spin will
		// follow.
		ActionFactory.CreateHideBlockingOverlay().Execute();
	}

	void StartSpinningWheel() {
		ZENLALIAAnalytics.instance.FlowEvent("LuckySpinWheelStarted");

		RunSpinningWheelLights();
		// The state manager is told about the spin before the wheel moves. The completion listener
		// then reports back through HandleWheelSpinComplete, once only.
		StateMgr.HandleSpinWheel();

		EventReceiver<WheelSpinComplete>.ListenOnce(m_wheelView, (WheelSpinComplete ev) => {
			StateMgr.HandleWheelSpinComplete();
		});

		SoundManager.instance.PlaySoundOnce(snd_spinWheel);
		
		// The target slice is the prize index from LuckySpinUtils, so the wheel stops on the prize
		// that will be reported as collected.
		m_wheelView.SpinTo(LuckySpinUtils.GetPrize().PrizeIndex);
	}

	void RevealJackpot(WheelTierView _tier) {
		m_jackpotPrizeGrid.gameObject.SetActive(true);

		UILabel amountLabel = m_jackpotPrizeGrid.GetComponentInChildren<UILabel>();
		UISprite icon = m_jackpotPrizeGrid.GetComponentInChildren<UISprite>();
		string amountStr = GetTierQuantityStr(_tier.Resource);
		
		// A quantity of exactly "1" hides the label instead of showing it. "100%" from
		// FreeEnergyRefill is shown as written.
		if (amountStr != "1") {
			amountLabel.text = amountStr;
		} else {
			amountLabel.gameObject.SetActive(false);
		}

		icon.spriteName = GetTierSpriteName(_tier.Resource.Name, LuckySpinTierType.Normal);

		SoundManager.instance.PlaySoundOnce(snd_jackpotAperture);
		m_aperture.Open();

		// The reward panel waits 2.8 s, giving the aperture opening time to play before the reward
		// is shown.
		DelayedActions.Execute(DelegateActions.Create(ShowReward, _tier.Resource),
			TimeSpan.FromSeconds(2.8));
	}

	void ShowReward(ResourceSnip _resource) {
		new ShowGenericRewardPanel(_resource).Execute();
	}

	void HandleFailedAd() {
		ActionFactory.CreateShowNotificationPanel(TextManager.Translate("lucky_spin_ad_failed"),
				TextManager.Translate("btnOK")).Execute();
	}

	void HandlePrizeCollected(LuckySpinPrizeInfo _prize) {
		m_alreadyCollectedPrize = true;

		RunPrizeCollectedWheelLights();

		ValleRia.Logging.Logger.Debug(" Prize collected: " + _prize);

		// PrizeIndex is used directly as the index into the wheel's tier list, the same index the
		// wheel was spun to.
		WheelTierView tier = m_wheelView.AllViewInfo.Tiers[_prize.PrizeIndex];

		// A Mystery tier first plays the jackpot reveal, with the reward sound 0.4 s later and the
		// reward panel at 2.8 s. Any other tier plays the sound at once and shows the reward after
		// 1.8 s.
		if (tier.TierType == LuckySpinTierType.Mystery) {
			RevealJackpot(tier);

			ActionFactory.CreatePerformAfterDelay(new DelegateAction<AudioClip>(SoundManager.instance.PlaySoundOnce, snd_prizeReward),
				TimeSpan.FromSeconds(0.4)).Execute();
		} else {
			SoundManager.instance.PlaySoundOnce(snd_prizeReward);

			DelayedActions.Execute(DelegateActions.Create(ShowReward, tier.Resource),
				TimeSpan.FromSeconds(1.8));
		}

		// The analytics value is the resource name and count, for example "Coins:50", plus
		// "$$jackpot" for a Mystery tier.
		string trackStr = tier.Resource.Name + ":" + tier.Resource.Count +
		(tier.TierType == LuckySpinTierType.Mystery ? "$$jackpot" : string.Empty);
		ZENLALIAAnalytics.instance.FlowEvent("LuckySpinPrizeCollected", "lucky_spin_prize", trackStr);

		// After 1.5 s the grand prize progress is refreshed with animation, and only then is the
		// counter lowered, so the panel cannot close midway.
		IncreaseActiveAnims();

		ActionFactory.CreatePerformAfterDelay(new SequencialCompositeAction(
				new DelegateAction<bool>(UpdateAll, true), //with anims
				new DelegateAction(DecreaseActiveAnims)
				),
				TimeSpan.FromSeconds(1.5)).Execute();
	}

	void HandleGrandPrizeCollected(LuckySpinGrandPrizeInfo _prize) {
		ValleRia.Logging.Logger.Debug("Grand Prize collected: " + _prize);

		string trackStr = _prize.Resource.Name + ":" + _prize.Resource.Count;
		
		ZENLALIAAnalytics.instance.FlowEvent("LuckySpinGrandPrizeCollected", "lucky_spin_prize", trackStr);

		// After 4.5 s the grand prize lights, scale, shadow fade and sound start, and the counter
		// drops right away. The reward panel then follows 5.5 s later, about 10 s after
		// collection.
		IncreaseActiveAnims();

		ActionFactory.CreatePerformAfterDelay(new SequencialCompositeAction(
				new DelegateAction(() => {
					RunGrandPrizeCollectedWheelLights();

					Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(1.5f, 1f), Interpolation.type.SineOut),
						m_grandPrize);
					Anims.Perform(new Anims.FadeTo(0.7f, 0f), m_grandPrizeInnerShadow);
					
					SoundManager.instance.PlaySoundOnce(snd_grandPrizeReward);
				}),
				new DelegateAction(DecreaseActiveAnims),
				new Delay(TimeSpan.FromSeconds(5.5)),
				DelegateActions.Create(ShowReward, _prize.Resource)
				),
				TimeSpan.FromSeconds(4.5)).Execute();
	}

	void HandleGrandPrizeCollectionFailed() {
		CloseWithNoConnection();
	}

	void HandlePrizeCollectionFailed() {
		CloseWithNoConnection();
	}

	void HandlePrizeRequestFailed() {
		CloseWithNoConnection();
	}

	/// <summary>
	/// The notice is shown before the panel closes. The blocking overlay is removed last so input
	/// is not left blocked.
	/// </summary>
	void CloseWithNoConnection() {
		ActionFactory.CreateShowNotificationPanel(TextManager.Translate("lucky_spin_server_unavailable"),
				TextManager.Translate("btnOK")).Execute();

		Close("auto");

		ActionFactory.CreateHideBlockingOverlay().Execute();
	}

	//------------------------------

	void UpdateAll(bool _useAnims = false) {
		LuckySpinGrandPrizeInfo grandPrize = StateMgr.GrandPrize;
		List<UISprite> gpSprites = m_grandPrizeProgress.GetChildList().ConvertAll(item => item.GetComponent<UISprite>());

		for (int i = 0; i < gpSprites.Count; i++) {
			UISprite sprite = gpSprites[i];
			// The first DayIndex sprites are lit. For example, DayIndex 3 lights sprites 0, 1 and
			// 2 and turns off the rest.
			bool found = i < grandPrize.DayIndex;

			if (found) {
				if (_useAnims) {
					FadeInGPProgressLight(sprite);
				} else {
					ShowGPProgressLight(sprite);
				}
			} else {
				if (_useAnims) {
					FadeOutGPProgressLight(sprite);
				} else {
					HideGPProgressLight(sprite);
				}
			}
		}

		//Raise the grand prize as it progresses
		float dayFactor = (float)(grandPrize.DayIndex / 14.0f);
		// Divided by 14.0f, so this is float division: DayIndex 7 gives 0.5. With a hatch 100
		// units tall, the hatch moves to y = -50.
		Vector3 hatchPos = m_grandPrizeHatch.transform.localPosition;
		float desiredPos = -dayFactor * m_grandPrizeHatch.CalculateBounds().size.y;

		// Sound and movement are skipped when the hatch is already at the target height. This
		// avoids replaying the hatch sound on refreshes that change nothing.
		if (desiredPos != hatchPos.y) {
			hatchPos.y = desiredPos;

			if (_useAnims) {
				SoundManager.instance.PlaySoundOnce(snd_grandPrizeHatch);

				Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(0.3f, hatchPos),
						Interpolation.type.SineOut), m_grandPrizeHatch);
			} else {
				m_grandPrizeHatch.transform.localPosition = hatchPos;
			}
		}
	}

	void ShowGPProgressLight(UISprite _sprite) {
		_sprite.alpha = 1;
	}

	void HideGPProgressLight(UISprite _sprite) {
		_sprite.alpha = 0;
	}

	void FadeInGPProgressLight(UISprite _sprite) {
		Anims.Perform(new Anims.FadeTo(0.4f, 1), _sprite);
	}

	void FadeOutGPProgressLight(UISprite _sprite) {
		Anims.Perform(new Anims.FadeTo(0.4f, 0), _sprite);
	}

	//------------------------------

	void IncreaseActiveAnims() {
		m_activeAnims++;
	}

	void DecreaseActiveAnims() {
		m_activeAnims--;
	}

	//------------------------------------
	//PUBLIC EVENT HANDLERS
	//------------------------------------

	public void OnSpinWheelBtnPressed() {
		// Presses are ignored while a spin is starting, the wheel is turning or an ad is playing,
		// so repeated taps cannot start a second spin.
		switch (StateMgr.CurrentState) {
			case LuckySpinState.SpinProcessStarted:
			case LuckySpinState.Spinning:
			case LuckySpinState.StartedWatchingAd:
				break;

			default:
				ZENLALIAAnalytics.instance.FlowEvent("LuckySpinHandlePressed", "lucky_spin_state", StateMgr.CurrentState.ToString());

				// An invisible blocking layer stops input until the state manager answers. Later
				// handlers such as HandleSpinNotAvailableYet and CloseWithNoConnection remove it.
				ActionFactory.CreateInvisibleBlocking().Execute();
				PlayHandleAnim(new DelegateAction(StateMgr.HandleSpinPressed));
				break;
		}
	}

	public void OnBackBtnPressed() {
		OnClose();
	}

	//------------------------------------
	//TIERS
	//------------------------------------

	void CreateTier(WheelTierView _tierInfo) {
		GameObject tierWidget = CreateTierWidget(_tierInfo);

		// Only the z rotation and the x/y position come from the tier view info. The prefab's
		// other rotation axes and z position are kept.
		var rot = tierWidget.transform.localEulerAngles;
		rot.z = (float)_tierInfo.Rotation;
		tierWidget.transform.localEulerAngles = rot;

		var pos = tierWidget.transform.localPosition;
		pos.x = _tierInfo.Position.x;
		pos.y = _tierInfo.Position.y;
		tierWidget.transform.localPosition = pos;
	}

	GameObject CreateTierWidget(WheelTierView _tierInfo) {
		ResourceSnip r = _tierInfo.Resource;
		// Mystery tiers use the prefab without a quantity label, and every other tier uses the
		// labelled one.
		bool isStandardPrize = _tierInfo.TierType != LuckySpinTierType.Mystery;

		var resPath = isStandardPrize? "Prefabs/Panels/LuckySpin_Prize" : "Prefabs/Panels/LuckySpin_NoLabel_Prize";
		GameObject prefab = Resources.Load<GameObject>(resPath);

		GameObject widget = NGUITools.AddChild(m_wheel.gameObject, prefab);
		// The widget is named "Name:Count", for example "Coins:50".
		widget.name = r.Name + ":" + r.Count;

		if (isStandardPrize) {
			var label = widget.GetComponentInChildren<UILabel>();
			label.text = GetTierQuantityStr(r);
		}
		
		UISprite sprite = widget.GetComponentInChildren<UISprite>();
		sprite.spriteName = GetTierSpriteName(r.Name, _tierInfo.TierType);

		return widget;
	}

	//------------------------------------
	//STRING HELPERS
	//------------------------------------

	GameObject CreateLight(GameObject _parent) {
		GameObject prefab = Resources.Load<GameObject>("Prefabs/Scenes/LuckySpinLight");
		GameObject light = NGUITools.AddChild(_parent, prefab);

		light.name = "light";

		return light;
	}

	string GetGrandPrizeSpriteName(LuckySpinGrandPrizeInfo _prize) {
		return "prize-" + _prize.Resource.Name;
	}

	string GetTierSpriteName(string _resourceID, LuckySpinTierType _type) {
		if (_type == LuckySpinTierType.Mystery) {
			return "prize-star";
		} else {
			// Hack for LSpinRefills and EnergyRefill name wrong on screen
			// needed because server mixes both free unit refill names
			if (_resourceID == "FreeEnergyRefill") {
				_resourceID = "FreeEnergyUnitRefill";
			} else if (_resourceID == "FreeEnergyUnitRefill") {
				_resourceID = "FreeEnergyUnitRefill";
			}

			return "prize-" + _resourceID;
		}
	}

	string GetTierQuantityStr(ResourceSnip _snip) {
		// FreeEnergyRefill is shown as "100%" instead of its count. Every other resource shows its
		// numeric count.
		if (_snip.Name == "FreeEnergyRefill") {
			return "100%";
		} else {
			return _snip.Count.ToString();
		}
	}

	string GetGrandPrizeString() {
		string prizeStr = LuckySpinUtils.GetSerializedGrandPrize();

		LuckySpinGrandPrizeInfo prize = LuckySpinParsers.ParseGrandPrizeString(prizeStr);

		// A day index of zero is reported before validity is checked, so a zero-day string never
		// returns the invalid message.
		if (prize.DayIndex == 0) {
			return "Grand Prize -- 0 consecutive days";
		} else if (!prize.IsValid) {
			return "Invalid Grand Prize string: " + prizeStr;
		} else {
			// DateTime.MinValue means no prize date was recorded, shown as "never". Slashes and
			// colons in the date are replaced with '-' and '.'.
			string lastDay = prize.LastPrizeDate != DateTime.MinValue ? prize.LastPrizeDate.
								ToString().Replace("/","-").Replace(":", ".") : "never";

			return prize.Resource.Count + " x " + prize.Resource.Name + " -- " +
					prize.DayIndex + " consecutive days, last day: " + lastDay;
		}
	}

	LuckySpinStateMgr StateMgr {
		// Looked up from the service registry on every access instead of being cached.
		get { return ValleRia.Application.ServicesByType.GetService<LuckySpinStateMgr>(); }
	}

	//------------------------------------
	//IMPLEMENT ABSTRACT
	//------------------------------------

	protected override void DisableCustom() {
		// Undoes the interval and listener set up during initialization, so ticks and state events
		// stop reaching a disabled panel.
		TickHelper.RemoveReceiver(m_countdownInterval);

		StateMgr.RemoveListener(this);

		if (m_wheelLightsSeq != null) {
			m_wheelLightsSeq.Stop();
		}

		if (m_grandPrizeLightsSeq != null) {
			m_grandPrizeLightsSeq.Stop();
		}
	}

	protected override void OnCloseCustom() {
		SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK);
	}

	protected override PanelActions DefaultActionPack {
		get { return new PanelActions(); }
	}

	public override string PanelID {
		get { return "LuckySpinPanel"; }
	}


	public void notify(ValleRia.Events.Event _event) {
		// Events are matched by their type string. The prize events are cast with as, so a type
		// string paired with a different event class would pass null into the handler.
		switch (_event.type) {
			case "SpinNotAvailableYet":
				HandleSpinNotAvailableYet();
				break;

			case "ReadyToSpinWheel":
				StartSpinningWheel();
				break;

			case "SpinAdStarted":
				new SequencialCompositeAction(
					new Delay(1.5), //The ad usually takes a while to load, so the overlay is turned off
									 //and then turned on again if that is the case.
					ActionFactory.CreateHideBlockingOverlay()).Execute();
				break;

			case "InvalidStateForSpinning":
				ActionFactory.CreateHideBlockingOverlay().Execute();
				break;

			case "PrizeCollected":
				HandlePrizeCollected((_event as PrizeCollected).Prize);
				break;

			case "GrandPrizeCollected":
				HandleGrandPrizeCollected((_event as GrandPrizeCollected).GrandPrize);
				break;

			case "PrizeRequestFailed":
				HandlePrizeRequestFailed();
				break;

			case "PrizeCollectionFailed":
				HandlePrizeCollectionFailed();
				break;

			case "GrandPrizeCollectionFailed":
				HandleGrandPrizeCollectionFailed();
				break;

			case "SpinAdFailed":
				HandleFailedAd();
				break;
		}
	}
}
