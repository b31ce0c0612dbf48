// Stand-in for the Google Play Games plug-in's real-time multiplayer
// (GooglePlayGames.BasicApi.Multiplayer: RealTimeMultiplayerListener, Invitation, Participant,
// Player, and the RealTime client). The room lives on this machine: the local player opens it,
// and its one opponent is moved by host hooks (OpponentJoins, OpponentSends, OpponentLeaves,
// InviteArrives). Every listener call comes on the main thread, on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public interface RealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);
        void OnRoomConnected(bool success);
        void OnLeftRoom();
        void OnPeersConnected(string[] participantIds);
        void OnPeersDisconnected(string[] participantIds);
        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
        void OnSelectOpponentsResult();
        void OnInvitationInboxResult();
    }

    public class Player
    {
        public Player(string userName, string playerId) { this.userName = userName; PlayerId = playerId; }
        public string userName { get; private set; }
        public string PlayerId { get; private set; }
    }

    public class Participant
    {
        public Participant(string displayName, string participantId, Player player)
        {
            DisplayName = displayName; ParticipantId = participantId; Player = player;
        }
        public string DisplayName { get; private set; }
        public string ParticipantId { get; private set; }
        public Player Player { get; private set; }
        public override string ToString() { return DisplayName + " (" + ParticipantId + ")"; }
    }

    public class Invitation
    {
        public Invitation(string invitationId, Participant inviter) { InvitationId = invitationId; Inviter = inviter; }
        public string InvitationId { get; private set; }
        public Participant Inviter { get; private set; }
        public override string ToString() { return "invitation " + InvitationId + " from " + Inviter; }
    }

    /// <summary>One message the local player sent into the room.</summary>
    public class SentMessage
    {
        public bool Reliable;
        public string To;
        public byte[] Data;
    }

    public class RealTimeMultiplayerClient
    {
        public static readonly Participant Self = new Participant(
            PlayGamesPlatform.LocalPlayerName, "p_1", new Player(PlayGamesPlatform.LocalPlayerName, PlayGamesPlatform.LocalPlayerId));
        public static readonly Participant Opponent = new Participant(
            "Opponent", "p_2", new Player("Opponent", "opponent-player"));

        /// <summary>Messages delivered to a connected participant, oldest first.</summary>
        public static readonly List<SentMessage> Sent = new List<SentMessage>();

        enum RoomState { None, SettingUp, Connected }

        RoomState room = RoomState.None;
        bool opponentIn;
        RealTimeMultiplayerListener listener;
        readonly List<string> pendingInvitations = new List<string>();
        int invitationCount;

        static RealTimeMultiplayerClient Current { get { return PlayGamesPlatform.Instance.RealTime; } }

        void Tell(Action<RealTimeMultiplayerListener> call)
        {
            RealTimeMultiplayerListener to = listener;
            if (to != null) Engine.Post(() => call(to));
        }

        void OpenRoom(RealTimeMultiplayerListener newListener, string how)
        {
            listener = newListener;
            room = RoomState.SettingUp;
            opponentIn = false;
            PlayGamesPlatform.DebugLog("room set up (" + how + ")");
            Tell(l => l.OnRoomSetupProgress(20f));
        }

        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener l)
        {
            OpenRoom(l, "quick game");
        }

        /// <summary>The player picks the opponent on the invitation screen: its result, then the room.</summary>
        public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener l)
        {
            Engine.Post(() => l.OnSelectOpponentsResult());
            OpenRoom(l, "invitation screen");
        }

        /// <summary>The player accepts an invitation in the inbox: its result, then the room.</summary>
        public void AcceptFromInbox(RealTimeMultiplayerListener l)
        {
            Engine.Post(() => l.OnInvitationInboxResult());
            OpenRoom(l, "inbox");
        }

        /// <summary>Joins the room of a received invitation; an unknown id fails the room.</summary>
        public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener l)
        {
            if (!pendingInvitations.Remove(invitationId))
            {
                listener = l;
                Tell(x => x.OnRoomConnected(false));
                return;
            }
            OpenRoom(l, "invitation " + invitationId);
        }

        public void DeclineInvitation(string invitationId)
        {
            pendingInvitations.Remove(invitationId);
        }

        public void LeaveRoom()
        {
            if (room == RoomState.None) return;
            room = RoomState.None;
            opponentIn = false;
            Tell(l => l.OnLeftRoom());
        }

        public void SendMessage(bool reliable, string participantId, byte[] data)
        {
            if (room != RoomState.Connected || !opponentIn || participantId != Opponent.ParticipantId) return;
            Sent.Add(new SentMessage { Reliable = reliable, To = participantId, Data = (byte[])data.Clone() });
        }

        public Participant GetSelf()
        {
            return room == RoomState.None ? null : Self;
        }

        public List<Participant> GetConnectedParticipants()
        {
            List<Participant> list = new List<Participant>();
            if (room == RoomState.None) return list;
            list.Add(Self);
            if (opponentIn) list.Add(Opponent);
            return list;
        }

        /// <summary>Host hook: the opponent enters the room being set up. False when there is none.</summary>
        public static bool OpponentJoins()
        {
            RealTimeMultiplayerClient c = Current;
            if (c.room != RoomState.SettingUp) return false;
            c.room = RoomState.Connected;
            c.opponentIn = true;
            c.Tell(l => l.OnRoomSetupProgress(100f));
            c.Tell(l => l.OnPeersConnected(new[] { Opponent.ParticipantId }));
            c.Tell(l => l.OnRoomConnected(true));
            return true;
        }

        /// <summary>Host hook: the opponent sends data to the local player. False when not connected.</summary>
        public static bool OpponentSends(bool reliable, byte[] data)
        {
            RealTimeMultiplayerClient c = Current;
            if (c.room != RoomState.Connected || !c.opponentIn) return false;
            byte[] copy = (byte[])data.Clone();
            c.Tell(l => l.OnRealTimeMessageReceived(reliable, Opponent.ParticipantId, copy));
            return true;
        }

        /// <summary>Host hook: the opponent drops out of the room. False when no opponent is in it.</summary>
        public static bool OpponentLeaves()
        {
            RealTimeMultiplayerClient c = Current;
            if (c.room == RoomState.None || !c.opponentIn) return false;
            c.opponentIn = false;
            c.Tell(l => l.OnPeersDisconnected(new[] { Opponent.ParticipantId }));
            return true;
        }

        /// <summary>
        /// Host hook: the opponent invites the local player. The invitation goes to the delegate
        /// given in the configuration, on the next frame; false when there is none.
        /// </summary>
        public static bool InviteArrives()
        {
            RealTimeMultiplayerClient c = Current;
            BasicApi.InvitationReceivedDelegate d = PlayGamesPlatform.Instance.Configuration.InvitationDelegate;
            if (d == null) return false;
            Invitation invitation = new Invitation("inv_" + (++c.invitationCount), Opponent);
            c.pendingInvitations.Add(invitation.InvitationId);
            Engine.Post(() => d(invitation, false));
            return true;
        }
    }
}
