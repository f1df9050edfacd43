using System;
using System.Text;
using Library;

///////////////
//NAMESPACE LIBRARY
///////////////
namespace Library
{

  ///////////////
  //PUBLIC CLASS UTIL STRING
  ///////////////
  //Text helpers.
  public class UtilString
  {
    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Keep only the letters.
    public static String NormalLetter(String text)
    {
      return Keep(text, true);

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Keep only the digits.
    public static String NormalDigit(String text)
    {
      return Keep(text, false);

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Keep only the letters, or only the digits.
    private static String Keep(String text, bool letters)
    {
      //Declare
      StringBuilder r = new StringBuilder();


      //Filter
      foreach (char c in text)
      {
        if (letters ? Char.IsLetter(c) : Char.IsDigit(c))
          r.Append(c);
      }
      return r.ToString();

    } //End Method

  } //End Class

} //End Namespace
