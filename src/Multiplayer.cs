/*
 * Runs a one-opponent real-time match as a listener object that is created on first use and handed
 * to every room request. Room callbacks move e_GameState along: choosing or accepting an
 * invitation gives E_SettingUp, a successful connection finds the opponent, resets all match
 * values and starts E_CountDown, and leaving the room mid-countdown or mid-play gives a
 * disconnected state. While playing, SendScore and SendHealth send short binary messages tagged
 * 'I', 'H' or 'F' in their first byte, and OnRealTimeMessageReceived parses them from the opponent
 * only. A match ends when either side sends 'F', and both sides then swap 'F' messages so each
 * holds the other's totals. Other components read and write the public fields directly.
 */
using System.Collections.Generic;
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms;

using LitJson;
using System.Text;

public class Multiplayer : RealTimeMultiplayerListener
{
	#region GameState
	/// <summary>
	/// Match phases kept in e_GameState, and E_Invalid is another name for E_None. Setup runs from
	/// E_SettingUp to E_CountDown, the countdown ends in E_Ready2Play, and play ends in E_Finished.
	/// Leaving the room during countdown or play gives E_LabDisconnected or E_Disconnected.
	/// </summary>
	public enum E_GameState
	{
		E_None,
		E_Invalid = E_None,
		E_Invited,
		E_Connected,
		E_SettingUp,
		E_SetupFailed,
		E_CountDown,
		E_Ready2Play,
		E_Playing,
		E_LabDisconnected,
		E_Disconnected,
		E_Finished
	}

	#endregion

	/// <summary>
	/// Passed as both the minimum and maximum opponent count, so each room holds exactly two
	/// players.
	/// </summary>
	private const int OpponentsCount = 1;
	private const int GameVariant = 0;

	#region Invitation Management

	Invitation mInvitation = null;
	private Participant mMySelf = null;
	private Participant mOpponent = null;

	#endregion

	#region MultiplayerInGameVariables
	/// <summary>
	/// Created on first access to Instance and reused afterwards; room requests register this same
	/// object as their listener.
	/// </summary>
	private static Multiplayer instance = null;
	public float mMultiplier = 1;
	/// <summary>
	/// The lead, in score points, at which the trailing player loses; the 'I' handler compares it
	/// with mScoreDifference.
	/// </summary>
	public float mMaxScoreDifference = 250;

	public int mMyScore = 0;
	public int mOpponentScore = 0;
	public int mMyDistance = 0;
	public int mOpponentDistance = 0;
	public int mMyCoins = 0;
	public int mOpponentCoins = 0;
	public int mScoreDifference = 0;
	public float mRoomSetupProgress = 0;
	public float mCountDownTimer = 0;
	public double mMyHealth = 1;
	public double mOpponentHealth = 1;
	public bool mIsWinner = false;
	public bool mIsOpponentHealthGotChanged = false;
	public bool mIsFirstTimeWinner=false;
	#endregion

	/// <summary>
	/// Non-null while this player has picked opponents and the room is being set up, and
	/// OnRoomConnected clears it. An inviter's player id is compared with it to accept an
	/// invitation that crosses our own.
	/// </summary>
	private string mInviteesPlayerId = null;
	public string mMyName;
	public string mOpponentName;
	public E_GameState e_GameState = E_GameState.E_None;
	public bool m_Notify = false;

	#region GameDelegates
	public delegate void GameOver();
	public static event GameOver OnGameOver;
	#endregion

	static public Multiplayer Instance
	{
		get {

			if(instance == null)
			{
				instance = new Multiplayer();
			}
			return instance;
		}
	}

	public void OnRoomSetupProgress(float percent)
	{
		// show the default waiting room.
		mRoomSetupProgress = percent;

		// Only a report of exactly 20 percent switches the GUI to the waiting-for-player popup;
		// other values are just stored.
		if(mRoomSetupProgress == 20.0f)
		{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_WAITINGFORPLAYER;
			GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MUTLIPLAYER;
		}
	}

	public void OnRoomConnected(bool success)
	{
		if(success)
		{
			// Must run first, because it fills mMySelf and mOpponent, whose names are read next.
			GetParticipants();

			mMyName = mMySelf.DisplayName;
			mOpponentName = mOpponent.DisplayName;
			// Every per-match counter is reset here, so a new match never starts with the previous
			// match's scores, health or multiplier.
			mMyScore = 0;
			mOpponentScore = 0;
			mMyDistance = 0;
			mOpponentDistance = 0;
			mMyCoins = 0;
			mOpponentCoins = 0;
			mScoreDifference = 0;
			mMyHealth = 1;
			mOpponentHealth = 1;
			// Marks the freshly reset opponent health as new.
			mIsOpponentHealthGotChanged = true;
			mRoomSetupProgress = 0;
			mMultiplier = 1;
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
			GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_NONE;
			mCountDownTimer = 0;
			// MultiplayerHandler.Update advances mCountDownTimer while this state holds and later
			// moves it to E_Ready2Play.
			e_GameState = E_GameState.E_CountDown;
			MyDebug.LogError("*************  Checking the success of OnRoomConnected");
		} 
		else
		{
			// A failure outside room setup leaves the state as it is.
			if(e_GameState == E_GameState.E_SettingUp)
			{
				e_GameState = E_GameState.E_SetupFailed;
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_ROOMSETUPFAILED;
			} 
		}

		// Cleared on success and on failure alike, so a later invitation from the same player is
		// no longer accepted automatically.
		mInviteesPlayerId = null;
	}

	/// <summary>
	/// Only the countdown, ready and playing states react to leaving. In E_Finished or setup states
	/// nothing changes, so leaving after a result shows no error.
	/// </summary>
	public void OnLeftRoom()
	{
		// show error message, return to main screen.
		if(e_GameState == E_GameState.E_CountDown || e_GameState == E_GameState.E_Ready2Play)
		{
			e_GameState = E_GameState.E_LabDisconnected;
			LabManager.instance.StopLabAnimation();
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_ERROR;
		}
		else if(e_GameState == E_GameState.E_Playing)
		{
			e_GameState = E_GameState.E_Disconnected;
			GameManager.instance.pauseGame(true);
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_ERROR;
		}
	}

	public void OnPeersConnected(string[] participantIds)
	{
		MyDebug.LogError(" ********** OnPeersConnected **********");
	}

	public void OnPeersDisconnected(string[] participantIds)
	{
		// leave the room.
		m_Notify = false;
		MyDebug.LogError(" ********** OnPeersDisconnected **********");
		PlayGamesPlatform.Instance.RealTime.LeaveRoom();
	}

	/// <summary>
	/// Recomputes this player's score as (coins + distance) × mMultiplier, truncated to an int, and
	/// sends it to the opponent. Example: 30 coins, 170 distance and multiplier 1.5 give 300.
	/// </summary>
	public void SendScore(bool isFinalScore)
	{
		mMyCoins = GameInfo.Instance().getCoins();
		mMyDistance = DataManager.instance.getDistance();
		mMyScore = (int)((mMyCoins + mMyDistance)*mMultiplier);

		if (isFinalScore)
		{
			// Final message layout: 'F', then four length bytes for name, score, distance and
			// coins, then the ASCII name and three 4-byte ints in BitConverter byte order. For the
			// name "Ann" the header is F,3,4,4,4, the message is 20 bytes, and the score starts at
			// offset 8.
			byte [] action = new byte[5];
			action[0] = (byte)'F';
			byte[] name = System.Text.ASCIIEncoding.ASCII.GetBytes (mMyName);
			byte[] score = System.BitConverter.GetBytes(mMyScore);
			byte[] distance = System.BitConverter.GetBytes(mMyDistance);
			byte[] coins = System.BitConverter.GetBytes(mMyCoins);
			action[1] = (byte)name.Length;
			action[2] = (byte)score.Length;
			action[3] = (byte)distance.Length;
			action[4] = (byte)coins.Length;
			byte[] message = new byte[action.Length+name.Length+score.Length+distance.Length+coins.Length];
			System.Buffer.BlockCopy(action, 0, message, 0, action.Length);
			System.Buffer.BlockCopy(name, 0, message, action.Length, name.Length);
			System.Buffer.BlockCopy(score, 0, message, action.Length + name.Length, score.Length);
			System.Buffer.BlockCopy(distance, 0, message, action.Length + name.Length + score.Length, distance.Length);
			System.Buffer.BlockCopy(coins, 0, message, action.Length + name.Length + score.Length + distance.Length, coins.Length);
			// The false first argument asks for unreliable delivery.
			PlayGamesPlatform.Instance.RealTime.SendMessage(
				false, mOpponent.ParticipantId, message);
			if(OnGameOver != null)
			{
				OnGameOver();
			}
			else
			{
				mIsFirstTimeWinner=true;
			}
		}
		else
		{
			// Interim message: 'I' plus the 4-byte score, 5 bytes in all. MultiplayerHandler sends
			// one about every msgFrameRate seconds during play.
			byte [] action = new byte[1];
			action[0] = (byte)'I';
			byte[] score = System.BitConverter.GetBytes(mMyScore);
			byte[] message = new byte[action.Length+score.Length];
			System.Buffer.BlockCopy(action, 0, message, 0, action.Length);
			System.Buffer.BlockCopy(score, 0, message, action.Length, score.Length);
			PlayGamesPlatform.Instance.RealTime.SendMessage(false, mOpponent.ParticipantId, message);
		}
	}

	/// <summary>
	/// Health message: 'H' followed by the 8-byte double; the receiver sets the opponent's health
	/// from it.
	/// </summary>
	public void SendHealth(float myHealth)
	{
		// Stored as a double, so the health part of the message is 8 bytes.
		mMyHealth = myHealth;
		byte [] action = new byte[1];
		action[0] = (byte)'H';
		byte[] health = System.BitConverter.GetBytes(mMyHealth);
		byte[] message = new byte[action.Length+health.Length];
		System.Buffer.BlockCopy(action, 0, message, 0, action.Length);
		System.Buffer.BlockCopy(health, 0, message, action.Length, health.Length);
		PlayGamesPlatform.Instance.RealTime.SendMessage(false, mOpponent.ParticipantId, message);
	}

	public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] message)
	{
		// Empty messages are dropped before message[0] is read.
		if(message == null || message.Length == 0)
		{
			return;
		}

		// Messages count only while playing or finished, and only from the stored opponent;
		// everything else is ignored.
		if(e_GameState == E_GameState.E_Playing)
		{
			if(senderId == mOpponent.ParticipantId)
			{
				// A final score that arrives while we are still playing means the opponent stopped
				// first, so this player is marked the winner.
				if(message[0] == 'F' && IsValidFinalScoreMessage(message))
				{
					mIsWinner = true;
					e_GameState = E_GameState.E_Finished;

					GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MULTIPLAYERGAMEOVER;
					GameManager.instance.pauseGame(true);
					PowerUpController.instance.deactivatePowerUp();

					// Field lengths come from the header, and IsValidFinalScoreMessage has already
					// checked that the message covers all of them.
					int opponentNameLen = message[1];
					int opponentScoreLen = message[2];
					int opponentDistLen = message[3];
					int opponentCoinLen = message[4];
					byte [] opponentNameBytes = new byte[opponentNameLen];
					byte [] opponentScoreBytes = new byte[opponentScoreLen];
					byte [] opponentDistBytes = new byte[opponentDistLen];
					byte [] opponentCoinsBytes = new byte[opponentCoinLen];
					System.Buffer.BlockCopy(message, 5, opponentNameBytes, 0, opponentNameLen);
					System.Buffer.BlockCopy(message, 5 + opponentNameLen, opponentScoreBytes, 0, opponentScoreLen);
					System.Buffer.BlockCopy(message, 5 + opponentNameLen + opponentScoreLen, opponentDistBytes, 0, opponentDistLen);
					System.Buffer.BlockCopy(message, 5 + opponentNameLen + opponentScoreLen + opponentDistLen, opponentCoinsBytes, 0, opponentCoinLen);
					mOpponentName = System.Text.ASCIIEncoding.ASCII.GetString(opponentNameBytes);
					mOpponentScore = System.BitConverter.ToInt32(opponentScoreBytes, 0);
					mOpponentDistance = System.BitConverter.ToInt32(opponentDistBytes, 0);
					mOpponentCoins = System.BitConverter.ToInt32(opponentCoinsBytes, 0);

					// The win count rises by one and is reported as the leaderboard score; the
					// report's result is ignored.
					GameInfo.Instance().MultiplayerWinCount ++;
					Social.ReportScore (GameInfo.Instance().MultiplayerWinCount, "YOUR_LEADERBOARD_ID", 
					                    (bool success) => {});

					// Replies with this player's own final score, so the other side, now in
					// E_Finished, receives our totals.
					SendScore(true);
				}
				else if(message[0] == 'I' && message.Length >= 1 + sizeof(int))
				{
					int opponentScore = System.BitConverter.ToInt32(message, 1);
					// Only a higher score replaces the stored one, so an older 'I' message that
					// arrives late cannot lower it.
					if(mOpponentScore < opponentScore)
						mOpponentScore = opponentScore;

					mScoreDifference = mMyScore - mOpponentScore;
					// The match is lost when the opponent leads by mMaxScoreDifference or more.
					// Example: 100 against 350 gives -250, which meets -250 and ends the match.
					if(mScoreDifference <= -mMaxScoreDifference)
					{
						mIsWinner = false;
						e_GameState = E_GameState.E_Finished;

						GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MULTIPLAYERGAMEOVER;
						GameManager.instance.pauseGame(true);
						PowerUpController.instance.deactivatePowerUp();
						// Sends this player's 'F'. The opponent's Playing branch then declares
						// itself winner and answers with its own 'F'.
						SendScore(true);
					}
				}
				else if(message[0] == 'H' && message.Length >= 1 + sizeof(double))
				{
					// Reads the 8-byte double that follows the 'H' byte.
					mOpponentHealth = System.BitConverter.ToDouble(message, 1);
					mIsOpponentHealthGotChanged = true;
				}
			}
		}
		else if(e_GameState == E_GameState.E_Finished)
		{
			if(senderId == mOpponent.ParticipantId)
			{
				if(message[0] == 'F' && IsValidFinalScoreMessage(message))
				{
					// Only the losing side waits for a reply here; a winner already read the
					// opponent's totals from the first 'F'.
					if(!mIsWinner)
					{						
						int opponentNameLen = message[1];
						int opponentScoreLen = message[2];
						int opponentDistLen = message[3];
						int opponentCoinLen = message[4];
						byte [] opponentNameBytes = new byte[opponentNameLen];
						byte [] opponentScoreBytes = new byte[opponentScoreLen];
						byte [] opponentDistBytes = new byte[opponentDistLen];
						byte [] opponentCoinsBytes = new byte[opponentCoinLen];
						System.Buffer.BlockCopy(message, 5, opponentNameBytes, 0, opponentNameLen);
						System.Buffer.BlockCopy(message, 5 + opponentNameLen, opponentScoreBytes, 0, opponentScoreLen);
						System.Buffer.BlockCopy(message, 5 + opponentNameLen + opponentScoreLen, opponentDistBytes, 0, opponentDistLen);
						System.Buffer.BlockCopy(message, 5 + opponentNameLen + opponentScoreLen + opponentDistLen, opponentCoinsBytes, 0, opponentCoinLen);
						mOpponentName = System.Text.ASCIIEncoding.ASCII.GetString(opponentNameBytes);
						mOpponentScore = System.BitConverter.ToInt32(opponentScoreBytes, 0);
						mOpponentDistance = System.BitConverter.ToInt32(opponentDistBytes, 0);
						mOpponentCoins = System.BitConverter.ToInt32(opponentCoinsBytes, 0);
						// The match is over once the reply has been read, so the room is left.
						PlayGamesPlatform.Instance.RealTime.LeaveRoom();
						// As in SendScore: with no GameOver subscriber yet, the flag refreshes the screen.
						if(OnGameOver != null)
						{
							OnGameOver();
						}
						else
						{
							mIsFirstTimeWinner=true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Checks that the five-byte header exists and that the score, distance and coin fields each
	/// hold at least the 4 bytes ToInt32 reads. It also checks that the message is long enough for
	/// all four declared lengths. Example: header F,3,4,4,4 needs at least 20 bytes.
	/// </summary>
	private static bool IsValidFinalScoreMessage(byte[] message)
	{
		if(message.Length < 5)
		{
			return false;
		}
		int nameLen = message[1];
		int scoreLen = message[2];
		int distLen = message[3];
		int coinLen = message[4];
		if(scoreLen < sizeof(int) || distLen < sizeof(int) || coinLen < sizeof(int))
		{
			return false;
		}
		return message.Length >= 5 + nameLen + scoreLen + distLen + coinLen;
	}

	public void OnInvitationInboxResult()
	{
		// Accepting from the inbox goes straight to room setup with the waiting popup shown.
		e_GameState = E_GameState.E_SettingUp;
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_WAITINGFORPLAYER;
		MyDebug.Log("##### invitation accept from inbox #####");
		FlurryManager.Instance().FlurryLogEventWithParams (FlurryManager.EVENT_MULTIPLAYER, FlurryManager.MULTIPLAYER_PARAMETER_GAME_ENTER, "By Accepting Invitation");
	}

	//This is being called when you select one or more friends for playing multiplayer mode
	public void OnSelectOpponentsResult()
	{
		// Marks that this player is sending invitations, and the checks here and in
		// OnInvitationReceived compare an inviter's player id with it.
		mInviteesPlayerId = "Dummy";

		e_GameState = E_GameState.E_SettingUp;
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_WAITINGFORPLAYER;
		FlurryManager.Instance().FlurryLogEventWithParams (FlurryManager.EVENT_MULTIPLAYER, FlurryManager.MULTIPLAYER_PARAMETER_GAME_ENTER, "By Sending Invitation");
		MyDebug.Log ("####### opponent result #######");

		// If an invitation from the invited player is already stored, this room is left and that
		// invitation is accepted instead, so the two players end up in one room.
		if(mInvitation != null && mInvitation.Inviter.Player.PlayerId == mInviteesPlayerId)
		{
			PlayGamesPlatform.Instance.RealTime.LeaveRoom();
			AcceptInvitation(mInvitation.InvitationId);
		}
	}

	public void CreateQuickGame()
	{
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_PLEASEWAIT;
		// Minimum and maximum opponents are both OpponentsCount, and this object receives the room
		// callbacks.
		PlayGamesPlatform.Instance.RealTime.CreateQuickGame(OpponentsCount, OpponentsCount, GameVariant, instance);
	}
	
	public void CreateWithInvitationScreen()
	{
		PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(OpponentsCount, OpponentsCount, GameVariant, instance);
	}

	public void AcceptFromInbox()
	{
		PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(instance);
	}

	public void AcceptInvitation(string invitationId)
	{
		PlayGamesPlatform.Instance.RealTime.AcceptInvitation(invitationId, instance);
	}

	public void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept)
	{
		MyDebug.LogError("************ OnInvitationReceived ************" + invitation);
		// A null invitation clears any stored invitation and the notify flag.
		if(invitation == null)
		{
			m_Notify = false;
			mInvitation = null;
			return;
		}
		
		mInvitation = invitation;
		if(shouldAutoAccept)
		{
			// An auto-accepted invitation only sets E_Invited, and only when the player is signed
			// in.
			if(GooglePlayGameServices.Instance.Authenticated)
			{
				Instance.e_GameState = E_GameState.E_Invited;
			}
		}
		else
		{
			MyDebug.Log("Invitation sent by: " + invitation.Inviter.DisplayName);

			// While our own room is being set up, an invitation from the player we invited
			// replaces our room; any other invitation is shown in a popup.
			if(e_GameState == E_GameState.E_SettingUp && invitation.Inviter.Player.PlayerId == mInviteesPlayerId)
			{
				PlayGamesPlatform.Instance.RealTime.LeaveRoom();
				AcceptInvitation(invitation.InvitationId);
			}
			else
			{
				InvitePopupHandler.Instance.InvitationRecieved(invitation.Inviter.DisplayName);
			}
		}
	}

	public Invitation Invitation
	{
		get
		{
			return mInvitation;
		}
	}

	/// <summary>
	/// Declines with the service only when an invitation is stored, then clears it either way.
	/// </summary>
	public void DeclineInvitation()
	{
		if(mInvitation != null)
		{
			PlayGamesPlatform.Instance.RealTime.DeclineInvitation (mInvitation.InvitationId);
		}
		ClearInvitation();
	}

	public void ClearInvitation()
	{
		mInvitation = null;
	}

	/// <summary>
	/// Takes the first connected participant whose id differs from ours as the opponent. If none is
	/// found, mOpponent keeps its previous value.
	/// </summary>
	private void GetParticipants()
	{
		mMySelf = PlayGamesPlatform.Instance.RealTime.GetSelf();
		List<Participant> participants = PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants ();
		foreach(Participant player in participants)
		{
			if(player.ParticipantId != mMySelf.ParticipantId)
			{
				mOpponent = player;
				return;
			}
		}
	}
}
