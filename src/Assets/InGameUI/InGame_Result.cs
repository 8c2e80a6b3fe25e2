/*
 * Runs the end-of-run result screen, reading and writing the shared DataManager.GetData.commonInfo
 * record throughout. Each time the object is enabled, SetUI fills the labels, updates missions and
 * achievements, and starts the Reward coroutine. Reward drains lastCoin and the current city's
 * food in halving steps, turns the food into happy points and sends a Gold_Effect event per coin
 * step. After a pause, Delay_SetUI shows the buttons and may open an interstitial, promotion or
 * rate popup. HandleGameEvent reacts to the registered events, and Update sends Escape and taps on
 * the play button to OnClickButton_PlayTouch, which resets the data, closes the screen and saves.
 */
using UnityEngine;
using System;
using System.Collections;


public class InGame_Result : UIMaster
{
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened result screen.
	/// </summary>
	public static InGame_Result inst = null;
	public UILabel				Label_Score;
	public UILabel 				Label_BestScore;
	public UILabel				Label_poop;
	public UILabel				Label_Gold;
	public UILabel				Label_HappyPoint;
	public UILabel				Label_Gold_Num;
	public UILabel				Label_Hour_Num;
	public UILabel				Label_CityHappyPoint;
	public UILabel				Label_Level;
	public UILabel				Label_Lv;
	public UILabel				Label_Best;
	public UILabel				Label_Income;
	public UILabel				Label_Bonus;
	public UILabel				Label_subGold;
	public UILabel				Label_subPill;
	public Transform			btn_Like;
	public Transform			btn_Share;
	public Transform			btn_Leaderboard;
	public Transform			btn_Play;
	public Transform			grid_Reward;
	public Transform			sprite_gold;
	public UIProgressBar		Bar_HappyPoint;
	public GameObject			FX_Levelup;
	public GameObject			uiBonus;
	public UITexture			Screen_Texture;
	public Animator				m_Animator;
	public GameObject			Poop;
	public GameObject			Gold;
	public GameObject			img_Gray;
	
	public UIAnchor				uiTopLeft;
	public UIAnchor				uiLeft;
	public UIAnchor				uiTopRight;
	public UIAnchor				uiRight;

	private int					curindex		= 0;
	/// <summary>
	/// City whose food is drained and whose points are shown; read again in Awake and in SetUI.
	/// </summary>
	private int					cityindex		= 0;
	private int					RateCount		= 0;
	private int					m_SkinIndex		= 0;
	/// <summary>
	/// Amount still to count down in DoubleRewardTimer, set from the DOUBLE_REWARD ad event.
	/// </summary>
	private int					RewardCoin		= 0;
	/// <summary>
	/// Time left on the two income boosts, computed in SetUI as the boost end time minus
	/// NJUtil.GetTime(); a positive TotalSeconds means the boost is active.
	/// </summary>
	private TimeSpan			remain2Time;
	private TimeSpan			remain10Time;

	override public void Awake()
	{
		inst = this;
		base.Awake();

		NJUtil.Resize4vs3(transform);
		// Each registered type is handled in HandleGameEvent and released by UnregisterGameEvent
		// in OnDestroy.
		RegisterGameEvent(GameEventType.SetResultGray);
		RegisterGameEvent(GameEventType.Update_Coin);
		RegisterGameEvent(GameEventType.View_UnityAd);
		RegisterGameEvent(GameEventType.InGame_Result);
		RegisterGameEvent(GameEventType.Gold_Effect);
		RegisterGameEvent(GameEventType.Gold_Effect_End);

		cityindex = DataManager.GetData.commonInfo.curcityIndex;
		
		// The reference ratio is 1920/1080 ≈ 1.778, so any screen up to about 1.788 wide per unit
		// of height (16:9, or 4:3 at 1.333) moves the four anchors 20 pixels inward; a 2.0 screen
		// keeps the prefab offsets.
		float z = 1920f / 1080f;
		float screenZ = (float)Screen.width / (float)Screen.height;
		if(screenZ <= z + 0.01f)
		{
			uiTopLeft.pixelOffset = new Vector2(20, -6);
			uiLeft.pixelOffset = new Vector2(20, 0);
			uiTopRight.pixelOffset = new Vector2(-20, -6);
			uiRight.pixelOffset = new Vector2(-20, 0);
		}
	}


	/// <summary>
	/// SetUI runs on every activation, so the whole reward sequence restarts whenever the screen is
	/// shown again.
	/// </summary>
	public void OnEnable()
	{
		SetUI();
	}

	private void Update()
	{
		// The coin total is refreshed every frame as well as on Update_Coin events.
		double sc = DataManager.GetData.commonInfo.coin;
		Label_Gold_Num.text = MonoSingleton<ConvertTool>.Instance.ConvertGold(sc);

		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			// While a result popup is open, Escape closes that popup instead of leaving the
			// screen.
			if( UIController.isResultBox )
			{
				NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.InGame_Popup_ImportCall);
			}
			else
			{
				OnClickButton_PlayTouch();
			}
		}
		// Taps are tested with a raycast from Camera.main against the play button's collider;
		// SetUI deactivates the button, so taps are ignored until it is active again.
		if( Input.GetMouseButtonDown(0) )
		{
			if( btn_Play.gameObject.activeInHierarchy == true )
			{
				Collider collider = btn_Play.gameObject.GetComponent<Collider>();
				Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit mouseHit;
				if (collider.Raycast(ray, out mouseHit, float.MaxValue))
				{
					OnClickButton_PlayTouch();
				}
			}
		}
	}


	public void OnDisable()
	{
		// The animator stays off until SetUI enables it just before the appear state.
		m_Animator.enabled = false;
	}


	public override void OnDestroy()
	{
		UnregisterGameEvent();
		base.OnDestroy();
	}


	public override void HandleGameEvent( GameEvent ge )
	{
		switch( ge.event_type )
		{
			case GameEventType.SetResultGray:
			{
				img_Gray.SetActive( ge.ReadBool() );
				break;
			}
			case GameEventType.Update_Coin:
			{
				double sc = DataManager.GetData.commonInfo.coin;
				Label_Gold_Num.text = MonoSingleton<ConvertTool>.Instance.ConvertGold(sc);
				break;
			}
			case GameEventType.InGame_Result:
			{
				LoadingEnd();
				break;
			}
			case GameEventType.View_UnityAd:
			{
				// INCOME5 only replays the play button state on layer 1; DOUBLE_REWARD also reads
				// the bonus amount, shows it and starts DoubleRewardTimer to count it down.
				UnityAdsType resultType = ge.ReadEnum<UnityAdsType>();

				if( resultType == UnityAdsType.INCOME5 )
				{
					m_Animator.CrossFadeInFixedTime("ingame_result_play_btn", 0.0f, 1);
				}
				else if( resultType == UnityAdsType.DOUBLE_REWARD )
				{
					RewardCoin = ge.ReadInt();
					Label_Gold.text = MonoSingleton<ConvertTool>.Instance.ConvertGold(RewardCoin);
					m_Animator.CrossFadeInFixedTime("ingame_result_play_btn_default", 0.0f, 1);
					StartCoroutine(DoubleRewardTimer());
				}
				break;
			}
			case GameEventType.Gold_Effect:
			{
				// Sent once per step by Reward and DoubleRewardTimer; the happy point animation on
				// layer 4 plays only when the motion callback reports 0.
				Neon.MMotion.Begin( gameObject, "HAPPY POINT EFFECT", 0.1f, (rt)=>
				{
					if( rt == 0f )
					{
						m_Animator.CrossFadeInFixedTime("ingame_result_happy_point", 0.0f, 4);
					}
				});
				break;
			}
			case GameEventType.Gold_Effect_End:
			{
				m_Animator.CrossFadeInFixedTime("ingame_result_ui_coin", 0.0f, 2);
				break;
			}
		}
	}


	private void LoadingEnd()
	{
	}



	private void SetUI()
	{
		// The animator is off while labels are filled and is turned back on before the appear
		// state on layer 0.
		m_Animator.enabled = false;
		Poop.SetActive(true);
		Gold.SetActive(true);
		ShowBonusBox();

		if( DataManager.GetData.commonInfo.isVictory )
		{
			// InGameSuccForRate is checked in Delay_SetUI, where four or more wins can open the
			// rate popup.
			DataManager.GetData.commonInfo.InGamePlaySuccNum++;
			DataManager.GetData.commonInfo.InGameSuccForRate++;
		}

		DataManager.GetData.commonInfo.isLastReward = true;


		//UserRank
		NJUtil.SetText(ref Label_Level, NJUtil.GetLevel());
		// CurPositionIndex counts from zero, so index 0 is shown as "1".
		int index = DataManager.GetData.commonInfo.CurPositionIndex +1; 
		Label_Lv.text = index.ToString();
		NJUtil.SetText(ref Label_Best, MonoSingleton<TableManager>.Instance.GetCaption("cp_best"));

		cityindex = DataManager.GetData.commonInfo.curcityIndex;
		// The custom format "0,0" groups thousands and pads to two digits: 1234567 shows
		// "1,234,567", 5 shows "05".
		Label_Score.text = string.Format("{0:0,0}", DataManager.GetData.commonInfo.lastScore);


		Label_BestScore.text = string.Format("{0:0,0}", DataManager.GetData.commonInfo.highScore);

		//획득 금화(계산중)
		double gold	= DataManager.GetData.commonInfo.GET_curCityFood() * 
		                              DataManager.GetData.commonInfo.GetCityTable(cityindex).numtoton;

		// SaveCoin copies lastCoin here because the Reward coroutine later drains lastCoin to
		// zero.
		gold = DataManager.GetData.commonInfo.lastCoin;
		Label_Gold.text = MonoSingleton<ConvertTool>.Instance.ConvertGold(gold);
		DataManager.GetData.commonInfo.SaveCoin = DataManager.GetData.commonInfo.lastCoin;  // get gold to save

		//HappyPoint초기화
		int row = DataManager.GetData.commonInfo.Get_PlayerHappPointMax();
		Label_HappyPoint.text = string.Format("{0}/{1}", DataManager.GetData.commonInfo.curHappyPoint, row);
		// The bar takes the fraction current/max, for example 30 of 120 fills it to 0.25.
		Bar_HappyPoint.Set( (float)DataManager.GetData.commonInfo.curHappyPoint / (float)row, true);
		
		//////CityHappyPoint초기화
		row = DataManager.GetData.commonInfo.GET_cityHappyPoint_MAX(cityindex);
		Label_CityHappyPoint.text = DataManager.GetData.commonInfo.citiesPoint[cityindex].ToString();

		double sc = DataManager.GetData.commonInfo.coin;
		Label_Gold_Num.text = MonoSingleton<ConvertTool>.Instance.ConvertGold(sc);

		// The all-city gold is divided by 3600 for the hour label, for example 7200 becomes 2.
		sc = DataManager.GetData.commonInfo.GetAllCityGold()/3600;
		Label_Hour_Num.text = MonoSingleton<ConvertTool>.Instance.ConvertGold(sc);

		Label_Income.gameObject.SetActive( false );
		remain2Time = DataManager.GetData.commonInfo.InCome2Time - NJUtil.GetTime();
		remain10Time = DataManager.GetData.commonInfo.InCome10Time - NJUtil.GetTime();
		// A subscription alone gives X2, the 2x boost gives X2 or X4, and otherwise the 10x boost
		// gives X10 or X20; the last check overrides both when the two boosts run at once, giving
		// X20 or X40.
		if( DataManager.GetData.commonInfo.isSubscription == true )
		{
			Label_Income.gameObject.SetActive( true );
			Label_Income.text = "X2";
		}
		if( remain2Time.TotalSeconds > 0 )
		{
			Label_Income.gameObject.SetActive( true );
			if( DataManager.GetData.commonInfo.isSubscription == true )
			{
				Label_Income.text = "X4";
			}
			else
			{
				Label_Income.text = "X2";
			}
		}
		else if( remain10Time.TotalSeconds > 0 )
		{
			Label_Income.gameObject.SetActive( true );
			if( DataManager.GetData.commonInfo.isSubscription == true )
			{
				Label_Income.text = "X20";
			}
			else
			{
				Label_Income.text = "X10";
			}
		}
		if( remain2Time.TotalSeconds > 0 && remain10Time.TotalSeconds > 0 )
		{
			Label_Income.gameObject.SetActive( true );
			if( DataManager.GetData.commonInfo.isSubscription == true )
			{
				Label_Income.text = "X40";
			}
			else
			{
				Label_Income.text = "X20";
			}
		}

		//버튼 표시 상태
		btn_Like.gameObject.SetActive( false );
		btn_Share.gameObject.SetActive( false );
		btn_Leaderboard.gameObject.SetActive( false );
		btn_Play.gameObject.SetActive( false );
		FX_Levelup.SetActive( false );

		grid_Reward.gameObject.SetActive( true );

		m_Animator.enabled = true;
		m_Animator.CrossFadeInFixedTime("ingame_result_appear", 0.0f, 0);

		DataManager.GetData.commonInfo.UpdateLeaderBoard_HighScore();
		DataManager.GetData.achievementInfo.UpdateData(MonoSingleton<TableManager>.Instance.achievement_table.achievement_list, AchievementType.MADPOOPER, DataManager.GetData.commonInfo.lastScore);

		if( DataManager.GetData.commonInfo.isVictory )
		{
			NJUtil.SendGameEvent(GameEventType.PlaySound,		null, "ingame_toilet_run");
		}

		DataManager.GetData.commonInfo.isSkinBox = true;

		Screen_Texture.mainTexture = CommonInfo.LoadPNG();

		// Missions are fed before Reward starts, so lastCoin and the city food are still their
		// full end-of-run values.
		if( DataManager.GetData.commonInfo.isVictory )
		{
			DataManager.GetData.commonInfo.UpdateMission(TableContext_Mission.Mission_Node.MissionType.gameplay,1);
			DataManager.GetData.commonInfo.UpdateMission(TableContext_Mission.Mission_Node.MissionType.city,DataManager.GetData.commonInfo.GetCurrCityTable().city_index);
		}

		// 스코어가 미션에 적합한지 확인합니다
		DataManager.GetData.commonInfo.UpdateMission(TableContext_Mission.Mission_Node.MissionType.score,DataManager.GetData.commonInfo.lastScore);
		DataManager.GetData.commonInfo.UpdateMission(TableContext_Mission.Mission_Node.MissionType.highscore,DataManager.GetData.commonInfo.lastScore);
		DataManager.GetData.commonInfo.UpdateMission(TableContext_Mission.Mission_Node.MissionType.deliver,DataManager.GetData.commonInfo.GET_curCityFood());
		DataManager.GetData.commonInfo.UpdateMission(TableContext_Mission.Mission_Node.MissionType.pill,DataManager.GetData.commonInfo.GET_curCityFood());
		DataManager.GetData.commonInfo.UpdateMission(TableContext_Mission.Mission_Node.MissionType.getmoney,DataManager.GetData.commonInfo.lastCoin);


		// With the tutorial in use, alarms turn on only once its step is past ViewIcon.
		if( TutorialManager2.Use() == true )
		{
			if( TutorialManager2.Instance.nowStep.value > TutorialManager2.STEP.ViewIcon )
			{
				DataManager.GetData.commonInfo.isAlarmActive = true;
			}
		}
		else
		{
			DataManager.GetData.commonInfo.isAlarmActive = true;
		}

		// Started last so the data read above is taken before the coroutine drains it.
		StartCoroutine( Reward() );
	}


	public void ShowBonusBox()
	{
		float value = DataManager.GetData.commonInfo.GetInteriorBonus();

		// The bonus box shows only for a positive bonus; 12.5 is shown as "12.5%".
		uiBonus.SetActive( 0 < value );
		Label_Bonus.text = string.Format("{0:0.0}%", value);
	}

	
	IEnumerator Reward()
	{
		// Half a second passes before sounds and the reward animation state on layer 0 start.
		yield return new WaitForSeconds(0.5f);


        if (DataManager.GetData.commonInfo.lastCoin > 0)
        {
			NJUtil.SendGameEvent( GameEventType.PlaySound,		null, "get_gold" );
        }
        if (DataManager.GetData.commonInfo.GET_curCityFood() > 0)
        {
			NJUtil.SendGameEvent( GameEventType.PlaySound,		null, "get_happypoint" );
        }

		if( DataManager.GetData.commonInfo.lastCoin > 0 )
		{
			if( DataManager.GetData.commonInfo.GET_curCityFood() > 0 )
			{
				m_Animator.CrossFadeInFixedTime("ingame_result_capsule_coin", 0.0f, 0);
			}
			else
			{
				m_Animator.CrossFadeInFixedTime("ingame_result_coin", 0.0f, 0);
			}
		}
		else
		{
			m_Animator.CrossFadeInFixedTime("ingame_result_no_reward", 0.0f, 0);
		}

		int pill = DataManager.GetData.commonInfo.GET_curCityFood();
		// With a subscription and more than 20 pills, the extra 20 is shown apart in green NGUI
		// color markup, for example 35 shows "15 [00ff00](+20)".
		if( DataManager.GetData.commonInfo.isSubscription && pill > 20 )
		{
			Label_poop.text = string.Format( "{0} [00ff00](+20)", pill - 20 );
		}
		else
		{
			Label_poop.text = pill.ToString();
		}

		double coin = DataManager.GetData.commonInfo.lastCoin;
		Label_Gold.text = MonoSingleton<ConvertTool>.Instance.ConvertGold(coin);


		// Every 0.1 seconds both pools shrink by half of what remains, rounded down, with a last
		// step of 1; lastCoin 10 goes 10, 5, 3, 2, 1, 0, sending Gold_Effect amounts 5, 2, 1, 1, 1
		// that add up to 10. The loop ends only when both pools reach zero.
		while( ( 0 < DataManager.GetData.commonInfo.lastCoin ) || ( 0 < DataManager.GetData.commonInfo.GET_curCityFood() ) )
		{
			yield return new WaitForSeconds(0.1f);
			
			if( 0 < DataManager.GetData.commonInfo.lastCoin )
			{
				if( DataManager.GetData.commonInfo.lastCoin == 1 )
				{
					DataManager.GetData.commonInfo.lastCoin--;
					NJUtil.SendGameEvent(GameEventType.Gold_Effect, null, 1);
				}
				else
				{
					int sub = DataManager.GetData.commonInfo.lastCoin / 2;
					DataManager.GetData.commonInfo.lastCoin -= sub;
					NJUtil.SendGameEvent(GameEventType.Gold_Effect, null, sub);
				}
				
				NJUtil.SendGameEvent(GameEventType.PlaySound,		null, "coins" );
            }
			
			// Each food step adds the removed amount to both the player's and the city's happy
			// points and spawns a HappyPoint prefab under the parent.
			int food = DataManager.GetData.commonInfo.GET_curCityFood();
			if( 0 < food ) 
			{
				//카운트 숫자 표시
				if( food == 1 )
				{
					DataManager.GetData.commonInfo.citiesFood[cityindex]--;
					DataManager.GetData.commonInfo.UpdatePlayerHappyPoint( 1 );
					DataManager.GetData.commonInfo.UpdateCityHappyPoint( cityindex, 1 );
					
                    Instantiate(Resources.Load("Prefabs/"+ "HappyPoint") as GameObject, transform.parent);
				}
				else
				{
					int sub = DataManager.GetData.commonInfo.citiesFood[cityindex] / 2;

					DataManager.GetData.commonInfo.citiesFood[cityindex] -= sub;
					
					DataManager.GetData.commonInfo.UpdatePlayerHappyPoint( sub );
					DataManager.GetData.commonInfo.UpdateCityHappyPoint( cityindex, sub );
					
					Instantiate(Resources.Load("Prefabs/"+ "HappyPoint") as GameObject, transform.parent);
				}
				NJUtil.SendGameEvent(GameEventType.PlaySound,		null, "get_happypoint" );

				double sc = food * DataManager.GetData.commonInfo.GetCityTable(cityindex).numtoton;

                int row = DataManager.GetData.commonInfo.Get_PlayerHappPointMax();
                Label_HappyPoint.text = string.Format("{0}/{1}", DataManager.GetData.commonInfo.curHappyPoint, row);
                // The tutorial receives the same happy point text that the label shows.
                TutorialManager2.Instance.SetHappyPoint(Label_HappyPoint.text);

                Bar_HappyPoint.Set((float)DataManager.GetData.commonInfo.curHappyPoint / (float)row, true);


                row = DataManager.GetData.commonInfo.GET_cityHappyPoint_MAX(cityindex);
				Label_CityHappyPoint.text = DataManager.GetData.commonInfo.citiesPoint[cityindex].ToString();

				sc = DataManager.GetData.commonInfo.GetAllCityGold()/3600;
				Label_Hour_Num.text = MonoSingleton<ConvertTool>.Instance.ConvertGold(sc);

				// On a level-up the rank labels are refreshed and the level-up effect is shown
				// during the count.
				if( DataManager.GetData.commonInfo.isLevelUp == true )
				{
					Label_Level.text = NJUtil.GetLevel();
					int idx = DataManager.GetData.commonInfo.CurPositionIndex +1; 
					Label_Lv.text = idx.ToString();
					FX_Levelup.SetActive( true );
				}
			}
        }



		// Two seconds after both pools are empty the buttons and popups appear.
		yield return new WaitForSeconds(2.0f);
        Delay_SetUI();
    }




	private void Delay_SetUI()
	{
		//버튼 표시 상태
		btn_Like.gameObject.SetActive( true );
		btn_Share.gameObject.SetActive( true );
		btn_Leaderboard.gameObject.SetActive( true );
		m_Animator.CrossFadeInFixedTime("ingame_result_play_btn", 0.0f, 1);

		DataManager.GetData.commonInfo.InGamePlayEndNum++;
		// An interstitial shows on every N-th finished game, N being
		// ADMOB_INTERSTITAIL_INGAME_END; with N = 3 that is games 3, 6, 9.
		if( DataManager.GetData.commonInfo.InGamePlayEndNum % CommonInfo.ADMOB_INTERSTITAIL_INGAME_END == 0 )
		{
			ADManager2.Instance.ViewInterstitail();
		}

		DataManager.GetData.achievementInfo.UpdateData(MonoSingleton<TableManager>.Instance.achievement_table.achievement_list, AchievementType.HAPPYPOINT, DataManager.GetData.commonInfo.curHappyPoint);
		DataManager.GetData.achievementInfo.UpdateData(MonoSingleton<TableManager>.Instance.achievement_table.achievement_list, AchievementType.CEO, DataManager.GetData.commonInfo.CurPositionIndex );


		// The promotion popup takes precedence over the rate popup, which needs four or more wins
		// and an AppRate value that is absent or 0; the win counter is reset only when the rate
		// popup is shown.
		if( DataManager.GetData.commonInfo.isLevelUp )
		{
			NJUtil.SendGameEvent(GameEventType.View_UI, null,PrefabName.Lobby_Popup_Promoted);
		}
		else if( DataManager.GetData.commonInfo.InGameSuccForRate >= 4)
		{
			if( NJUtil.PlayerPrefs_HasKey(PlayerPrefsKey.AppRate) == false )
			{
			NJUtil.SendGameEvent(GameEventType.View_UI, null,PrefabName.Lobby_Popup_Rate);
				//after 레이트라면 초기화 한다
				DataManager.GetData.commonInfo.InGameSuccForRate = 0;
			}
			else
			{
				if( NJUtil.PlayerPrefs_Get(PlayerPrefsKey.AppRate, 0) == 0 )
				{
					NJUtil.SendGameEvent(GameEventType.View_UI, null,PrefabName.Lobby_Popup_Rate);
					//after 레이트라면 초기화 한다
					DataManager.GetData.commonInfo.InGameSuccForRate = 0;
				}
			}
		}


		// 튜토리얼 적용
		if( TutorialManager2.Use() == true )
		{
			TutorialManager2.Instance.FOCUS_Result();
		}
	}


	public void OnClickButton_Play()
	{
		DebugPanel.Log("## Touch Play ##");
	}

	/// <summary>
	/// With the tutorial in use, RELEASE_Result is always called, but if the player is in the Clear
	/// state at the ResultCoin step the screen stays open.
	/// </summary>
	public void OnClickButton_PlayTouch()
	{
		// 튜토리얼 처리
		if( TutorialManager2.Use() == true )
		{
			bool val = ( EventSingleton<Player>.Instance.m_currentState == Player.PlayerState.Clear 
				          && TutorialManager2.Instance.nowStep.value == TutorialManager2.STEP.ResultCoin );
			TutorialManager2.Instance.RELEASE_Result();
			if( val == true )
			{
				return;
			}
		}

		NJUtil.SendGameEvent(GameEventType.PlaySound,		null, "btn_ok" );

		// The data is reset before the screen closes and SetUserData saves it.
		DataManager.GetData.commonInfo.DataInit();
		NJUtil.SendGameEvent(GameEventType.Close_UI, 	null, PrefabName.InGame_Result);
		DataManager.SetUserData();
	}

	public void OnClickButton_Like()
	{
		NJUtil.SendGameEvent( GameEventType.PlaySound,		null, "btn_ok" );

		string url = "https://www.facebook.com/example-page/";
		Application.OpenURL(url);
	}

	public void OnClickButton_Share()
	{
		NJUtil.SendGameEvent( GameEventType.PlaySound,		null, "btn_ok" );

		string caption = MonoSingleton<TableManager>.Instance.GetCaption("share_gameplay_desc");
		string message = MonoSingleton<TableManager>.Instance.GetCaption("share_gameplay_hashtag");
		// Shares the screenshot saved under persistentDataPath as ScreenShot.png, the same file
		// that OnScreenSuccess shares.
		string imgPath = (Application.persistentDataPath + "/ScreenShot.png");
		
		SocialConnector.SocialConnector.Share(caption, message, imgPath);
	}
	
	private void OnScreenSuccess()
	{
		EventSingleton<ObjectManager>.Instance.EndScreen();
		
		string _MessageCaption = "#TOILETDASH!";
		string _MessageHashtag = "#RUN FOR A PROMOTION#";
		string _sImgPath = (Application.persistentDataPath + "/ScreenShot.png");
		SocialConnector.SocialConnector.Share(_MessageCaption, _MessageHashtag, _sImgPath);
	}

	public void OnClickButton_Leaderboard()
	{
		NJUtil.SendGameEvent( GameEventType.PlaySound,		null, "btn_ok" );
		// The leaderboard is opened with an empty completion callback.
		EventSingleton<GameServiceManager>.Instance.ShowLeaderBoardUI(()=>{});
	}

	/// <summary>
	/// Plays the coin state after a 0.01 second wait, then halves RewardCoin once per frame with a
	/// Gold_Effect event per step, the same way Reward halves lastCoin. Two seconds after it
	/// reaches zero, the play button state on layer 1 is restored.
	/// </summary>
	IEnumerator DoubleRewardTimer()
	{
		yield return new WaitForSeconds(0.01f);
 		m_Animator.CrossFadeInFixedTime("ingame_result_coin", 0.0f, 0);

		yield return new WaitForSeconds(0.5f);

 		while( 0 < RewardCoin )
		{
			yield return new WaitForEndOfFrame();
			if( 0 < RewardCoin )
			{
				if( RewardCoin == 1 )
				{
					RewardCoin--;
					NJUtil.SendGameEvent(GameEventType.Gold_Effect, null, 1);
				}
				else
				{
					int sub = RewardCoin / 2;
					RewardCoin -= sub;
					NJUtil.SendGameEvent(GameEventType.Gold_Effect, null, sub );
				}
				
				double sc = DataManager.GetData.commonInfo.lastCoin;
				Label_Gold.text = MonoSingleton<ConvertTool>.Instance.ConvertGold(sc);
            }
		}

		yield return new WaitForSeconds(2f);
		m_Animator.CrossFadeInFixedTime("ingame_result_play_btn", 0.0f, 1);
	}
}
