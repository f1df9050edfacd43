using System;
using System.IO;
using Library;

///////////////
//NAMESPACE EXAMPLE
///////////////
namespace Example
{

  ///////////////
  //PUBLIC CLASS PROGRAM
  ///////////////
  //Run the script file named on the command line and print its returned value.
  public class Program
  {
    [STAThread]
    public static int Main(String[] args)
    {
      try
      {
        Object r = new ScriptEngine().Process(File.ReadAllText(args[0]), new Packet());
        Console.WriteLine(MyConvert.ToString(r));
        return 0;
      }
      catch (Exception e)
      {
        Console.WriteLine(e.Message);
        return 1;
      }

    } //End Method

  } //End Class

} //End Namespace
