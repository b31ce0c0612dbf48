using System;

namespace TimeRunner.Tests
{
    /// <summary>
    /// Plays a run as a player would: from the menu to the track, then swiping at each jump,
    /// slide, gap and turn it meets, until a condition holds.
    /// </summary>
    public static class Pilot
    {
        /// <summary>From a launch (a first one if no data folder) to a running game in the futuristic era, tutorial declined.</summary>
        public static Game StartRun(string data = null, params string[] args)
        {
            Game game = Game.ToMenu(data, args);
            game.Do("tap play_Button_Click");
            game.Do("tap OnConfirmationNoClick");
            game.WaitFor(() => game.Show("buttons:").Contains("OnObjectiveContinue"), 10);
            game.Do("tap OnObjectiveContinue");
            return game;
        }

        public static dynamic Player(Game game)
        {
            return game.Get("PlayerController", "instance");
        }

        /// <summary>The current piece's name and how far along it the player is.</summary>
        public static string Piece(Game game, out float along)
        {
            dynamic player = Player(game);
            dynamic piece = player.platformObject;
            along = piece == null ? 0 : (float)piece.transform.InverseTransformPoint(player.transform.position).z;
            return piece == null ? "" : (string)piece.name;
        }

        public static bool Dead(Game game)
        {
            return (bool)game.Get("GameManager", "instance").m_isGameOver;
        }

        /// <summary>Moves to the lane of a crystal or collectable ahead on the current piece.</summary>
        static void Steer(Game game, float along)
        {
            dynamic piece = Player(game).platformObject;
            if (piece == null)
                return;
            foreach (dynamic child in piece.transform)
            {
                string name = child.name;
                if ((name.StartsWith("Crystal") || name.StartsWith("CollectablePlaceHolder")) && (float)child.localPosition.z > along)
                {
                    int lane = (int)System.Math.Round((float)child.localPosition.x / 2) + 1;
                    int slot = (int)Player(game).getSlot();
                    if (lane != slot)
                        game.Do(lane < slot ? "swipe left" : "swipe right");
                    return;
                }
            }
        }

        /// <summary>
        /// Runs on, clearing what comes and closing the objective panel, until done says so or
        /// the player dies.
        /// </summary>
        public static bool RunUntil(Game game, Func<string, float, bool> done, float seconds = 120)
        {
            for (float t = 0; t < seconds && !Dead(game); t += 0.1f)
            {
                float along;
                string piece = Piece(game, out along);
                if (done(piece, along))
                    return true;
                if ((bool)game.Get("GameManager", "instance").isGamePaused() && game.Show("buttons:").Contains("OnObjectiveContinue"))
                    game.Do("tap OnObjectiveContinue");
                bool jumping = (bool)Player(game).isJumping;
                string tilt = piece.Contains("TiltRight") ? "right" : piece.Contains("TiltLeft") ? "left" : "none";
                if ((float)game.Get("UnityEngine.Engine", "Acceleration").x != (tilt == "right" ? 1 : tilt == "left" ? -1 : 0))
                    game.Do("tilt " + tilt);
                bool sliding = (bool)Player(game).getIsSliding();
                int lane = piece.Contains("_Wall") ? (piece.StartsWith("RE") || piece.StartsWith("NE") ? 0 : 2)
                    : piece.Contains("Catapult") ? 0 : piece.Contains("Door") || piece.Contains("Trex") ? 1 : -1;
                int slot = (int)Player(game).getSlot();
                if ((piece.Contains("Jump") || piece.Contains("Gap") || piece.Contains("Cart") || piece.Contains("Lamp")
                    || piece.Contains("Waterfall") || piece.Contains("BrokenTrack")) && along > 3f && along < 6.5f && !jumping)
                    game.Do("swipe up");
                else if (((piece.Contains("Slide") && along > 2f && along < 5.5f) || (piece.Contains("Door") && along > 8f && along < 10f)
                    || (piece.Contains("Trex") && along > 13f && along < 16f)) && !sliding)
                    game.Do("swipe down");
                else if ((piece.Contains("Turn") || piece.Contains("Swipe")) && along > 2.5f && !(bool)game.Get("TurnTrigger", "hasTurned"))
                    game.Do(piece.Contains("Left") ? "swipe left" : "swipe right");
                else if (lane >= 0 && lane != slot)
                    game.Do(lane < slot ? "swipe left" : "swipe right");
                else
                    Steer(game, along);
                game.Do("wait 0.1");
            }
            return false;
        }
    }
}
