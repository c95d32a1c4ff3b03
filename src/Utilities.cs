/*
 * Changes only the alpha of a UI Image colour: it copies the Color struct, edits the copy and
 * assigns it back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Utilities
{
    public static void alphaImageColor(Image image, float alpha){
      var newColor = image.color;
      newColor.a = alpha;
      image.color = newColor;
    }
}
