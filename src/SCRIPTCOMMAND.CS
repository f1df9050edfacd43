using System;
using System.Collections;
using Library;

///////////////
//NAMESPACE LIBRARY
///////////////
namespace Library
{

  ///////////////
  //CALLBACKS
  ///////////////
  public delegate void CallbackScriptJump(TextParseWord l);
  public delegate void CallbackReadNext();
  public delegate ArrayList CallbackReadWord();
  public delegate ArrayList CallbackReadLine();
  public delegate void CallbackStackPush(StackObject o);
  public delegate StackObject CallbackStackPeek();
  public delegate void CallbackStackPull();
  public delegate void CallbackStackLoop();


  ///////////////
  //PUBLIC CLASS SCRIPT COMMAND
  ///////////////
  //Base of every command that the engine runs.
  public abstract class ScriptCommand
  {
    ///////////////
    //CLASS VARIABLES
    ///////////////
    public CallbackScriptJump ScriptJump;
    public CallbackReadNext ReadNext;
    public CallbackReadWord ReadWord;
    public CallbackReadLine ReadLine;
    public CallbackStackPush StackPush;
    public CallbackStackPeek StackPeek;
    public CallbackStackPull StackPull;
    public CallbackStackLoop StackLoop;


    ///////////////
    //PUBLIC PROPERTY
    ///////////////
    //Keyword that calls the command.
    public abstract String Keyword { get; }


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Run the command on the words of its line.
    public abstract Object Process(Packet bank, ArrayList words);


    ///////////////
    //PROTECTED METHOD
    ///////////////
    //Resolve a literal or a variable.
    protected Object GetObject(TextParseWord w, Packet bank)
    {
      //Check literal
      if (w.quoted)
        return w.text;
      switch (w.type)
      {
        case "Int64":
          return MyConvert.ToInt64(w.text);
        case "Decimal":
          return MyConvert.ToDecimal(w.text);
        case "Boolean":
          return MyConvert.ToBoolean(w.text);
        case "DateTime":
          return MyConvert.ToDateTime(w.text);
      }

      //Check name
      if (!IsName(w))
        throw new Exception("Invalid variable \"" + w.text + "\"");
      if (w.index.Count == 0)
        return bank.GetValue(w.text);

      //Get array element
      int x = this.GetIndex(w, bank);
      ArrayList a = bank.GetArray(w.text);
      if (a == null || x >= a.Count)
        return null;
      return a[x];

    } //End Method


    ///////////////
    //PROTECTED METHOD
    ///////////////
    //Assign a variable or an array element.
    protected void SetVariable(TextParseWord w, Packet bank, Object value)
    {
      //Check name
      if (!IsName(w))
        throw new Exception("Invalid variable \"" + w.text + "\"");
      if (w.index.Count == 0)
      {
        bank.SetValue(w.text, value);
        return;
      }

      //Set array element
      int x = this.GetIndex(w, bank);
      ArrayList a = bank.GetArray(w.text);
      if (a == null)
      {
        a = new ArrayList();
        bank.SetArray(w.text, a);
      }
      while (a.Count <= x)
        a.Add(null);
      a[x] = value;

    } //End Method


    ///////////////
    //PROTECTED METHOD
    ///////////////
    //Check for "equal".
    protected void GetEqual(TextParseWord w)
    {
      if (!IsSymbol(w, "="))
        throw new Exception("\"=\" expected");

    } //End Method


    ///////////////
    //PROTECTED METHOD
    ///////////////
    //Get an operator.
    protected String GetOperator(TextParseWord w)
    {
      if (!IsSymbol(w, "+-*/"))
        throw new Exception("Operator expected");
      return w.text;

    } //End Method


    ///////////////
    //PROTECTED METHOD
    ///////////////
    //Get a compare.
    protected String GetCompare(TextParseWord w)
    {
      if (!IsSymbol(w, "<>=!"))
        throw new Exception("Compare expected");
      return w.text;

    } //End Method


    ///////////////
    //PROTECTED METHOD
    ///////////////
    //Get a keyword.
    protected String GetKeyword(TextParseWord w)
    {
      if (!IsName(w) || w.index.Count != 0)
        throw new Exception("Keyword expected");
      return w.text;

    } //End Method


    ///////////////
    //PROTECTED METHOD
    ///////////////
    //Bring two values to one type and name it.
    protected static String TypeResolve(ref Object a, ref Object b)
    {
      //Declare
      String ta = TypeName(a);
      String tb = TypeName(b);
      String r;


      //Match
      if (ta == null && tb == null)
        return "Null";
      if (ta == null || ta == tb)
        r = tb;
      else if (tb == null)
        r = ta;
      else if (ta == "String" || tb == "String")
        r = "String";
      else if ((ta == "Int64" && tb == "Decimal") || (ta == "Decimal" && tb == "Int64"))
        r = "Decimal";
      else
        throw new Exception("Type mismatch");

      //Convert
      a = TypeConvert(a, r);
      b = TypeConvert(b, r);

      //Return type
      return r;

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Name the type of a value, whole numbers as Int64 and fractions as Decimal.
    private static String TypeName(Object o)
    {
      if (o == null)
        return null;
      switch (Type.GetTypeCode(o.GetType()))
      {
        case TypeCode.SByte:
        case TypeCode.Byte:
        case TypeCode.Int16:
        case TypeCode.UInt16:
        case TypeCode.Int32:
        case TypeCode.UInt32:
        case TypeCode.Int64:
        case TypeCode.UInt64:
          return "Int64";
        case TypeCode.Single:
        case TypeCode.Double:
        case TypeCode.Decimal:
          return "Decimal";
      }
      return o.GetType().Name;

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Convert a value to a named type.
    private static Object TypeConvert(Object o, String type)
    {
      switch (type)
      {
        case "String":
          return MyConvert.ToString(o);
        case "Int64":
          return MyConvert.ToInt64(o);
        case "Decimal":
          return MyConvert.ToDecimal(o);
        case "Boolean":
          return MyConvert.ToBoolean(o);
        case "DateTime":
          return MyConvert.ToDateTime(o);
      }
      throw new Exception("Type mismatch");

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Resolve the index of an array element.
    private int GetIndex(TextParseWord w, Packet bank)
    {
      //Declare
      Object i = this.GetObject((TextParseWord)w.index[0], bank);


      //Check
      if (w.index.Count != 1 || TypeName(i) != "Int64" || MyConvert.ToInt64(i) < 0)
        throw new Exception("Invalid index");

      //Return index
      return MyConvert.ToInt32(i);

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Check for an unquoted name.
    private static bool IsName(TextParseWord w)
    {
      return !w.quoted && w.type == "String" && ScriptIdentity.Validate(w.text);

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Check for an unquoted symbol of a list.
    private static bool IsSymbol(TextParseWord w, String symbols)
    {
      return !w.quoted && w.index.Count == 0 && w.type == "String" && w.text.Length == 1 && symbols.IndexOf(w.text) >= 0;

    } //End Method

  } //End Class


  ///////////////
  //PUBLIC CLASS STACK OBJECT
  ///////////////
  //An entry of the block stack.
  public class StackObject
  {
    public Object data;

    //Constructor
    public StackObject(Object data)
    {
      this.data = data;
    }

  } //End Class


  ///////////////
  //PUBLIC CLASS NULL RETURN
  ///////////////
  //Marks a return with no value.
  public class NullReturn
  {
  } //End Class

} //End Namespace
