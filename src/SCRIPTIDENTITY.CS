using System;
using Library;

///////////////
//NAMESPACE LIBRARY
///////////////
namespace Library
{

  ///////////////
  //PUBLIC CLASS SCRIPT IDENTITY
  ///////////////
  //Rules for names: keywords, labels and variables.
  public class ScriptIdentity
  {
    ///////////////
    //PUBLIC METHOD
    ///////////////
    //A letter or '_' first, then letters, digits or '_'.
    public static bool Validate(String name)
    {
      //Declare
      int n = name.Length;


      //Check
      if (n == 0 || !(Char.IsLetter(name[0]) || name[0] == '_'))
        return false;
      for (int x = 1; x < n; x++)
      {
        if (!(Char.IsLetterOrDigit(name[x]) || name[x] == '_'))
          return false;
      }
      return true;

    } //End Method

  } //End Class

} //End Namespace
