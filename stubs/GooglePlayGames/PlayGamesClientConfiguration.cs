// Stand-in for the Google Play Games plug-in's client configuration
// (GooglePlayGames.BasicApi.PlayGamesClientConfiguration and its Builder): here it only carries
// the delegate that receives multiplayer invitations.
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    public class PlayGamesClientConfiguration
    {
        public InvitationReceivedDelegate InvitationDelegate { get; private set; }

        public class Builder
        {
            InvitationReceivedDelegate invitationDelegate;

            public Builder WithInvitationDelegate(InvitationReceivedDelegate d)
            {
                invitationDelegate = d;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { InvitationDelegate = invitationDelegate };
            }
        }
    }
}
