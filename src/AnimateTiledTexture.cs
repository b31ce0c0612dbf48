/*
 * Plays a sprite-sheet animation by stepping the material's texture offset through a grid of
 * columns by rows tiles at framesPerSecond.
 */
using UnityEngine;
using System.Collections;
 
class AnimateTiledTexture : MonoBehaviour {
 
  public int columns = 2;
  public int rows = 2;
  public float framesPerSecond = 10f;
  int index = 0;
 
  // Use this for initialization
  void Start () {
    StartCoroutine(updateTiling());
    Vector2 size = new Vector2 (1.0f/columns,1.0f/rows);
    renderer.sharedMaterial.SetTextureScale("_MainTex", size);
  }
 
 
  IEnumerator updateTiling()
  {
    while (true) {
      // Counts down and wraps to rows*columns, so with a 2x2 grid the indices run 4,3,2,1, giving
      // offsets (0,1),(0.5,0.5),(0,0.5),(0.5,0).
      index--;
      if (index <= 0)
        index = rows * columns;
       
      Vector2 offset = new Vector2((float)index/columns - (index/columns), 
      (float)(index/columns)/rows);
       
      renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);
       
      yield return new WaitForSeconds(1.0f/framesPerSecond);
    }
  }
}
