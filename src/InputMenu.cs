/*
 * A reusable popup that asks for one line of input: Prepare clears the field and sets its content
 * type, title and placeholder, and the longer overload also stores the callback and can start the
 * show animation. Static helpers check entered text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InputMenu : PopUpDialogBoxMenu<InputMenu> {
   public InputField Value;
   public Text Title;

   public InputMenu() {}

   public void Prepare(string title, string placeholder, Action<bool> callback, InputField.ContentType contentType, bool showAnim = false) {
      Prepare(title, placeholder, contentType);
      Callback = callback;
      if (showAnim) {
         StartShowAnim();
      }
   }
   public void Prepare (string title, string placeholder, InputField.ContentType contentType) {
      // Clearing first stops text from an earlier prompt from showing in the reused field.
      Value.text = string.Empty;
      Value.contentType = contentType;
      Title.text = title;

      Value.placeholder.GetComponent<Text>().text = placeholder;
   }

   /// <summary>
   /// Returns true at the first letter found, so empty input gives false.
   /// </summary>
   public static bool IsText(string input) {
      bool hasLetter = false;

      foreach (Char ch in input) {
         if (Char.IsLetter(ch)) {
            hasLetter = true;
            break;
         }
      }

      return hasLetter;
   }
   /// <summary>
   /// Input with no letters, including an empty string, passes; otherwise it only needs "@" and "."
   /// somewhere, so "a.b@c" passes too.
   /// </summary>
   public static bool IsEmail(string input) {
      bool hasLetter = false;

      foreach (Char ch in input) {
         if (Char.IsLetter(ch)) {
            hasLetter = true;
            break;
         }
      }

      if (hasLetter) {
         return input.Contains("@") && input.Contains(".");
      } else {
         return true;
      }
   }
   public static bool CheckNumInput(string input) {
      // Counts characters of any kind, so "12345678901" passes at exactly 11.
      return input.Length >= 11;
   }
}
