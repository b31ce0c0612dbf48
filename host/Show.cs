/*
 * Prints one screen report. It gives the screen and pop-up states when the GUI manager exists, the
 * non-empty visible texts, the pressable buttons and then the immediate GUI buttons in brackets,
 * and the music state. A run line appears only while a game is active. Buttons is also what
 * Program.Tap searches, so a tap can reach only what "show" lists. Both the texts and the buttons
 * pass the same position test in OnScreen.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// What the screen shows: the screen and pop-up states, the visible texts and buttons, the
    /// debug panels' buttons, and the run's figures while one is on.
    /// </summary>
    public static class Show
    {
        public static void Screen(TextWriter o)
        {
            if (GUIStateManager.instance != null)
            {
                o.WriteLine("screen: " + GUIStateManager.instance.GUIState + "  popup: " + GUIStateManager.instance.PopUpState);
            }
            List<string> texts = new List<string>();
            foreach (GameObject root in Engine.SceneRoots())
            {
                foreach (tk2dTextMesh text in root.GetComponentsInChildren<tk2dTextMesh>())
                {
                    MeshRenderer renderer = text.GetComponent<MeshRenderer>();
                    // A text counts only when it is non-empty, has no renderer or an enabled one,
                    // and sits on screen. Newlines become spaces so the entry stays on one line.
                    if (text.text != "" && (renderer == null || renderer.enabled) && OnScreen(text))
                        texts.Add(text.name + "=" + text.text.Replace("\n", " "));
                }
            }
            o.WriteLine("texts: " + string.Join(" | ", texts));
            // Immediate GUI buttons come last and in brackets, setting them apart from scene
            // buttons; Tap tries them only when no scene button matches.
            o.WriteLine("buttons: " + string.Join(" ", Buttons().Select(b => b.name).Concat(Engine.GuiButtons.Select(g => "[" + g + "]"))));
            if (SoundManager.instance != null)
            {
                AudioSource music = SoundManager.instance.GetComponent<AudioSource>();
                // "-" means no clip is set; otherwise the clip's name and whether it is playing.
                o.WriteLine("music: " + (music.clip == null ? "-" : music.clip.name + (music.isPlaying ? " playing" : " stopped")));
            }
            if (GameManager.instance != null && GameManager.instance.isGameActive())
            {
                PlayerController player = PlayerController.instance;
                // ", dead" is added once the game-over flag is set, while the game still counts as
                // active.
                o.WriteLine("run: state " + Revival.instance.m_gamePlayState + ", " + DataManager.instance.getDistance() + " m, coins "
                    + GameInfo.Instance().getCoins() + ", lane " + player.getSlot() + ", on "
                    + (player.platformObject != null ? player.platformObject.name : "-") + ", power " + PowerUpController.instance.getActivePowerUp()
                    + (GameManager.instance.m_isGameOver ? ", dead" : ""));
            }
        }

        /// <summary>The buttons a finger can press now: enabled ones on active objects.</summary>
        public static IEnumerable<MonoBehaviour> Buttons()
        {
            foreach (GameObject root in Engine.SceneRoots())
            {
                // GetComponentsInChildren leaves out inactive objects by default, so buttons on
                // hidden panels never count.
                foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>())
                {
                    if ((b is tk2dUIItem || b is tk2dButton) && b.enabled && OnScreen(b))
                        yield return b;
                }
            }
        }

        /// <summary>Panels the game slides away rest 1000 GUI units or more off screen.</summary>
        static bool OnScreen(Component c)
        {
            Vector3 p = c.transform.position;
            // World position on both axes: a panel at x = 1200 is left out, while one at x = 999
            // is kept.
            return Mathf.Abs(p.x) < 1000 && Mathf.Abs(p.y) < 1000;
        }
    }
}
