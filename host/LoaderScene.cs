using UnityEngine;

namespace Host
{
    /// <summary>
    /// The "Loader" scene: LevelLoader and its progress bar, which load the game scene.
    /// </summary>
    public static class LoaderScene
    {
        public static void Build()
        {
            LevelLoader loader = Kit.Child<LevelLoader>("LevelLoader", null);
            loader.m_Sprite = Kit.Child<tk2dClippedSprite>("LoadingBar", loader.gameObject);
            loader.m_sciSplashScreen = Kit.Child<tk2dSprite>("SciSplashScreen", loader.gameObject, false);
        }
    }
}
