using System;
using System.Collections;
using System.Windows.Forms;
using Library;

///////////////
//NAMESPACE LIBRARY
///////////////
namespace Library
{

  ///////////////
  //PUBLIC CLASS SCRIPT ENGINE
  ///////////////
  public class ScriptEngine
  {
    ///////////////
    //CLASS VARIABLES
    ///////////////
    private TextParse parser;
    private ArrayList commands;
    private ArrayList stack;


    ///////////////
    //CONSTRUCTOR
    ///////////////
    //Initialize a new instance of the ScriptEngine class.
    public ScriptEngine()
    {
      //Initialize
      this.parser = new TextParse();
      this.commands = new ArrayList();
      this.stack = new ArrayList();

      //Register
      this.Command(new MySet());
      this.Command(new MyExistValue());
      this.Command(new MyExistArray());
      this.Command(new MyGoto());
      this.Command(new MyReturn());
      this.Command(new MyIf());
      this.Command(new MyElse());
      this.Command(new MyEndIf());
      this.Command(new MyDo());
      this.Command(new MyLoop());
      this.Command(new MyMessOK());
      this.Command(new MyMessYesNo());
      this.Command(new MyMessOption());
      this.Command(new MyToString());
      this.Command(new MyToInteger());
      this.Command(new MyToDecimal());
      this.Command(new MyToBoolean());
      this.Command(new MyToDateTime());
      this.Command(new MyStrUpper());
      this.Command(new MyStrLower());
      this.Command(new MyStrLetter());
      this.Command(new MyStrDigit());

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Register a command.
    public void Command(ScriptCommand the_command)
    {
      //Declare
      String k;
      int n;


      //Check keyword
      k = the_command.Keyword.Trim();
      if (!ScriptIdentity.Validate(k))
        throw new Exception("Library.ScriptEngine - Invalid keyword \"" + k + "\"");

      //Check for duplicate keyword
      n = this.commands.Count;
      for (int x = 0; x < n; x++)
      {
        ScriptCommand c = (ScriptCommand)this.commands[x];
        if (String.Compare(k, c.Keyword.Trim(), true) == 0)
          throw new Exception("Library.ScriptEngine - Duplicate keyword \"" + k + "\"");
      }

      //Add command
      this.commands.Add(the_command);

      //Attach callbacks
      the_command.ScriptJump += new CallbackScriptJump(this.SubScriptJump);
      the_command.ReadNext += new CallbackReadNext(this.SubReadNext);
      the_command.ReadWord += new CallbackReadWord(this.SubReadWord);
      the_command.ReadLine += new CallbackReadLine(this.SubReadLine);
      the_command.StackPush += new CallbackStackPush(this.SubStackPush);
      the_command.StackPeek += new CallbackStackPeek(this.SubStackPeek);
      the_command.StackPull += new CallbackStackPull(this.SubStackPull);
      the_command.StackLoop += new CallbackStackLoop(this.SubStackLoop);

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Run a script.
    public Object Process(String text, Packet bank)
    {
      //Declare
      Object r = null;
      int line = 0;
      bool finish = false;


      //Load text
      this.parser.FileText(text);
      this.parser.EndOfLine = true;

      try
      {
        //Read lines
        while (!finish && !this.parser.EndOfFile)
        {
          //Keep line number
          line = this.parser.LineNumber;

          //Read next line
          this.ReadNext();

          //Read first word
          ArrayList l = this.ReadWord();

          //Analize
          if (l.Count == 1)
          {
            TextParseWord w = (TextParseWord)l[0];
            if (w.index.Count == 0 && !w.quoted && w.type == "String")
            {
              if (w.text == ":")
              {
                //Label, check it
                l = this.ReadLine();
                if (l.Count == 1)
                {
                  w = (TextParseWord)l[0];
                  if (!(w.index.Count == 0 && !w.quoted && w.type == "String" && ScriptIdentity.Validate(w.text)))
                    throw new Exception("Invalid label");
                }
                else
                {
                  //Error
                  throw new Exception("Syntax error");
                }
              }
              else
              {
                //Check command
                bool found = false;
                String k = w.text.Trim();
                if (!ScriptIdentity.Validate(k))
                  throw new Exception("Invalid command \"" + k + "\"");

                //Look for command
                int n = this.commands.Count;
                for (int x = 0; x < n; x++)
                {
                  ScriptCommand c = (ScriptCommand)this.commands[x];
                  if (String.Compare(k, c.Keyword.Trim(), true) == 0)
                  {
                    //Execute
                    found = true;
                    l = this.ReadLine();
                    r = c.Process(bank, l);
                    break;
                  }
                }
                if (!found)
                  throw new Exception("Command \"" + k + "\" not found");

                //Check for return
                if (r != null)
                {
                  if (r is NullReturn)
                    r = null;
                  finish = true;
                }
              }
            }
            else
            {
              //Error
              throw new Exception("Syntax error");
            }
          }
        }
      }
      catch (Exception e)
      {
        //Error with line number
        throw new Exception("Library.ScriptEngine - Error on line " + line.ToString() + " {" + e.Message + "}");
      }

      //Return value
      return r;

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Translate date literals.
    private void Translate(TextParseWord w)
    {
      //Check quote
      if (w.quoted && w.quote == '\'')
      {
        if (w.type == "DateTime")
        {
          w.quote = '\0';
          w.quoted = false;
        }
        else
        {
          //Error
          throw new Exception("Invalid date literal");
        }
      }

      //Translate index words
      int n = w.index.Count;
      for (int x = 0; x < n; x++)
        this.Translate((TextParseWord)w.index[x]);

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Read words from the current line.
    private ArrayList ReadParse(bool step)
    {
      //Declare
      ArrayList r = new ArrayList();


      //Read words
      while (!this.parser.EndOfLine)
      {
        TextParseWord w = this.parser.NextWord();
        this.Translate(w);

        //Check for comment
        if (w.index.Count == 0 && !w.quoted && w.type == "String" && w.text == ";")
        {
          this.ReadSkip();
          break;
        }

        //Add word
        r.Add(w);
        if (step)
          break;
      }

      //Return words
      return r;

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Skip the rest of the line.
    private void ReadSkip()
    {
      if (!this.parser.EndOfLine)
        this.parser.SkipLine();

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Move to the next line.
    private void ReadNext()
    {
      this.ReadSkip();
      this.parser.EndOfLine = false;

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Read one word.
    private ArrayList ReadWord()
    {
      return this.ReadParse(true);

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Read the rest of the line.
    private ArrayList ReadLine()
    {
      return this.ReadParse(false);

    } //End Method


    ///////////////
    //CALLBACK
    ///////////////
    //Jump to a label.
    private void SubScriptJump(TextParseWord l)
    {
      //Check label
      if (l.index.Count == 0 && !l.quoted && l.type == "String" && ScriptIdentity.Validate(l.text))
      {
        //Declare
        bool found = false;

        //Restart from the beginning
        this.parser.Rewind();
        this.parser.EndOfLine = true;

        //Look for label
        while (!found && !this.parser.EndOfFile)
        {
          this.ReadNext();
          ArrayList b = this.ReadWord();
          if (b.Count == 1)
          {
            TextParseWord w = (TextParseWord)b[0];
            if (w.index.Count == 0 && !w.quoted && w.type == "String" && w.text == ":")
            {
              b = this.ReadLine();
              if (b.Count == 1)
              {
                w = (TextParseWord)b[0];
                if (w.index.Count == 0 && !w.quoted && w.type == "String" && ScriptIdentity.Validate(w.text) && String.Compare(w.text, l.text, true) == 0)
                  found = true;
              }
            }
          }
        }

        if (!found)
          throw new Exception("Label \"" + l.text + "\" not found");
      }
      else
      {
        //Error
        throw new Exception("Invalid label");
      }

    } //End Method


    ///////////////
    //CALLBACK
    ///////////////
    private void SubReadNext()
    {
      if (this.parser.EndOfFile)
        throw new Exception("Unexpected end of file");
      this.ReadNext();

    } //End Method


    ///////////////
    //CALLBACK
    ///////////////
    private ArrayList SubReadWord()
    {
      if (this.parser.EndOfFile)
        throw new Exception("Unexpected end of file");
      return this.ReadWord();

    } //End Method


    ///////////////
    //CALLBACK
    ///////////////
    private ArrayList SubReadLine()
    {
      if (this.parser.EndOfFile)
        throw new Exception("Unexpected end of file");
      return this.ReadLine();

    } //End Method


    ///////////////
    //CALLBACK
    ///////////////
    private void SubStackPush(StackObject o)
    {
      StackEntry e = new StackEntry();
      e.the_cursor = this.parser.TheCursor;
      e.the_object = o;
      this.stack.Add(e);

    } //End Method


    ///////////////
    //CALLBACK
    ///////////////
    private StackObject SubStackPeek()
    {
      //Declare
      StackObject r = null;
      int n = this.stack.Count;


      //Check
      if (n == 0)
        throw new Exception("Stack underflow");

      //Get top entry
      StackEntry e = (StackEntry)this.stack[n - 1];
      r = e.the_object;

      //Return found
      return r;

    } //End Method


    ///////////////
    //CALLBACK
    ///////////////
    private void SubStackPull()
    {
      int n = this.stack.Count;
      if (n == 0)
        throw new Exception("Stack underflow");
      this.stack.RemoveAt(n - 1);

    } //End Method


    ///////////////
    //CALLBACK
    ///////////////
    private void SubStackLoop()
    {
      int n = this.stack.Count;
      if (n == 0)
        throw new Exception("Stack underflow");
      StackEntry e = (StackEntry)this.stack[n - 1];
      this.parser.TheCursor = e.the_cursor;

    } //End Method


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement StackEntry.
    protected class StackEntry
    {
      public TextParseCursor the_cursor;
      public StackObject the_object;

      //Constructor
      public StackEntry()
      {
        this.the_cursor = new TextParseCursor();
        this.the_object = null;
      }


    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MySet.
    protected class MySet : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "Set"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Declare
        int i;


        //Initialize
        i = 0;

        //Assign destination variable
        TextParseWord n = this.GetWord(words, i++);

        //Look for expected "equal"
        this.GetEqual(this.GetWord(words, i++));

        //Evaluate expression
        Object v = this.Expression(bank, words, ref i, false);

        //Assign value to variable
        this.SetVariable(n, bank, v);

        //Return normal
        return null;

      } //End Method

      ////////
      //Method
      ////////
      private TextParseWord GetWord(ArrayList words, int i)
      {
        //Declare
        TextParseWord t = null;

        //Get next word
        if (i < words.Count)
          t = (TextParseWord)words[i];
        else
          throw new Exception("Unexpected end of line");

        //Return found
        return t;

      } //End Method

      ////////
      //Method
      ////////
      private bool IsParenOpen(TextParseWord w)
      {
        //Declare
        bool ok = false;

        //Check
        if (w.index.Count == 0 && !w.quoted && w.type == "String" && w.text == "(")
          ok = true;

        //Return test result
        return ok;

      } //End Method

      ////////
      //Method
      ////////
      private bool IsParenClose(TextParseWord w)
      {
        //Declare
        bool ok = false;

        //Check
        if (w.index.Count == 0 && !w.quoted && w.type == "String" && w.text == ")")
          ok = true;

        //Return test result
        return ok;

      } //End Method

      ////////
      //Method
      ////////
      private Object Expression(Packet bank, ArrayList words, ref int i, bool paren)
      {
        //Declare
        Object r;
        TextParseWord w;
        bool finish;
        String o;
        Object v;


        //Initialize
        r = null;

        //Get first variable
        w = this.GetWord(words, i++);

        //Check parenthesis
        if (this.IsParenOpen(w))
        {
          //Recursive call
          r = this.Expression(bank, words, ref i, true);
        }
        else if (this.IsParenClose(w))
        {
          //Error
          throw new Exception("Unexpected parenthesis");
        }
        else
        {
          //Resolve value
          r = this.GetObject(w, bank);
        }

        //Loop for operation until finish is set
        finish = false;
        do
        {
          //Check and leave loop if at the end of line
          if (!paren && i == words.Count)
          {
            //Exit loop
            finish = true;
            continue;
          }

          //Assign operator
          w = this.GetWord(words, i++);

          //Check parenthesis
          if (this.IsParenOpen(w))
            throw new Exception("Unexpected parenthesis");
          else if (this.IsParenClose(w))
          {
            if (paren)
            {
              //Exit loop
              finish = true;
              continue;
            }
            else
            {
              //Error
              throw new Exception("Unexpected parenthesis");
            }
          }

          //Resolve operator
          o = this.GetOperator(w);

          //Get assigned variable
          v = null;
          w = this.GetWord(words, i++);

          //Check parenthesis
          if (this.IsParenOpen(w))
          {
            //Recursive call
            v = this.Expression(bank, words, ref i, true);
          }
          else if (this.IsParenClose(w))
          {
            //Error
            throw new Exception("Unexpected parenthesis");
          }
          else
          {
            //Resolve value
            v = this.GetObject(w, bank);
          }

          //Calculate
          switch (TypeResolve(ref r, ref v))
          {
            case "Null":
              switch (o)
              {
                case "+":
                  //Nothing
                  break;
                case "-":
                  //Nothing
                  break;
                case "*":
                  //Nothing
                  break;
                case "/":
                  //Nothing
                  break;
              }
              break;

            case "String":
              switch (o)
              {
                case "+":
                  r = (String)r + (String)v;
                  break;
                case "-":
                  throw new Exception("\"-\", \"*\", and \"/\" not valid for string");
                case "*":
                  throw new Exception("\"-\", \"*\", and \"/\" not valid for string");
                case "/":
                  throw new Exception("\"-\", \"*\", and \"/\" not valid for string");
              }
              break;

            case "Int64":
              switch (o)
              {
                case "+":
                  r = (Int64)r + (Int64)v;
                  break;
                case "-":
                  r = (Int64)r - (Int64)v;
                  break;
                case "*":
                  r = (Int64)r * (Int64)v;
                  break;
                case "/":
                  r = (Int64)r / (Int64)v;
                  break;
              }
              break;

            case "Decimal":
              switch (o)
              {
                case "+":
                  r = (Decimal)r + (Decimal)v;
                  break;
                case "-":
                  r = (Decimal)r - (Decimal)v;
                  break;
                case "*":
                  r = (Decimal)r * (Decimal)v;
                  break;
                case "/":
                  r = (Decimal)r / (Decimal)v;
                  break;
              }
              break;

            case "Boolean":
              switch (o)
              {
                case "+":
                  throw new Exception("\"+\", \"-\", \"*\", and \"/\" not valid for boolean");
                case "-":
                  throw new Exception("\"+\", \"-\", \"*\", and \"/\" not valid for boolean");
                case "*":
                  throw new Exception("\"+\", \"-\", \"*\", and \"/\" not valid for boolean");
                case "/":
                  throw new Exception("\"+\", \"-\", \"*\", and \"/\" not valid for boolean");
              }
              break;

            case "DateTime":
              switch (o)
              {
                case "+":
                  throw new Exception("\"+\", \"-\", \"*\", and \"/\" not valid for date");
                case "-":
                  throw new Exception("\"+\", \"-\", \"*\", and \"/\" not valid for date");
                case "*":
                  throw new Exception("\"+\", \"-\", \"*\", and \"/\" not valid for date");
                case "/":
                  throw new Exception("\"+\", \"-\", \"*\", and \"/\" not valid for date");
              }
              break;
          } //End Match

        } while (!finish); //End Loop

        //Return value
        return r;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyExistValue.
    protected class MyExistValue : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "ExistValue"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 2)
        {
          //Get variable
          Object o = this.GetObject((TextParseWord)words[0], bank);

          //Check type
          if (o is String)
          {
            //Assign result
            bool r = bank.TestValue((String)o);
            this.SetVariable((TextParseWord)words[1], bank, r);
          }
          else
          {
            //Error
            throw new Exception("Value name - string expected");
          }
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyExistArray.
    protected class MyExistArray : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "ExistArray"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 2)
        {
          //Get array
          Object o = this.GetObject((TextParseWord)words[0], bank);

          //Check type
          if (o is String)
          {
            //Assign result
            bool r = bank.TestArray((String)o);
            this.SetVariable((TextParseWord)words[1], bank, r);
          }
          else
          {
            //Error
            throw new Exception("Array name - string expected");
          }
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyGoto.
    protected class MyGoto : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "Goto"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 1)
        {
          //Get word
          TextParseWord n = (TextParseWord)words[0];

          //Jump
          this.ScriptJump(n);
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyReturn.
    protected class MyReturn : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "Return"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Declare
        Object r = null;


        //Dispatch
        if (words.Count == 0)
        {
          //No word, null return
          r = new NullReturn();
        }
        else if (words.Count == 1)
        {
          //Get variable or literal
          TextParseWord n = (TextParseWord)words[0];
          r = this.GetObject(n, bank);
          if (r == null)
            r = new NullReturn();
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return value
        return r;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyIf.
    protected class MyIf : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "If"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Declare
        bool check;
        int i;


        //Check condition
        check = false;
        i = 0;
        check = this.Condition(bank, words, ref i, false);

        //Process
        if (check)
        {
          //Push if on stack
          this.StackPush(new StackObject("If"));
        }
        else
        {
          //Bypass the code
          if (this.BypassCode(true))
          {
            //Push else on stack
            this.StackPush(new StackObject("Else"));
          }
        }

        //Return normal
        return null;

      } //End Method

      ////////
      //Method
      ////////
      private TextParseWord GetWord(ArrayList words, int i)
      {
        //Declare
        TextParseWord t = null;

        //Get next word
        if (i < words.Count)
          t = (TextParseWord)words[i];
        else
          throw new Exception("Unexpected end of line");

        //Return found
        return t;

      } //End Method

      ////////
      //Method
      ////////
      private bool IsParenOpen(TextParseWord w)
      {
        //Declare
        bool ok = false;

        //Check
        if (w.index.Count == 0 && !w.quoted && w.type == "String" && w.text == "(")
          ok = true;

        //Return test result
        return ok;

      } //End Method

      ////////
      //Method
      ////////
      private bool IsParenClose(TextParseWord w)
      {
        //Declare
        bool ok = false;

        //Check
        if (w.index.Count == 0 && !w.quoted && w.type == "String" && w.text == ")")
          ok = true;

        //Return test result
        return ok;

      } //End Method

      ////////
      //Method
      ////////
      private bool Condition(Packet bank, ArrayList words, ref int i, bool paren)
      {
        //Declare
        bool r;
        String j;
        bool finish;
        TextParseWord w;
        Object o;
        String c;
        Object v;


        //Initialize
        r = false;
        j = "Or";

        //Loop for conditions
        finish = false;
        do
        {
          //Init check
          bool check = false;

          //Check for parenthesis open
          w = this.GetWord(words, i++);
          if (this.IsParenOpen(w))
          {
            //Recursive call
            check = this.Condition(bank, words, ref i, true);
          }
          else if (this.IsParenClose(w))
          {
            //Error
            throw new Exception("Unexpected parenthesis");
          }
          else
          {
            //Get first parameter
            o = this.GetObject(w, bank);

            //Get compare
            w = this.GetWord(words, i++);
            if (this.IsParenOpen(w) || this.IsParenClose(w))
              throw new Exception("Unexpected parenthesis");
            c = this.GetCompare(w);

            //Get second parameter
            w = this.GetWord(words, i++);
            if (this.IsParenOpen(w) || this.IsParenClose(w))
              throw new Exception("Unexpected parenthesis");
            v = this.GetObject(w, bank);


            //Compare
            switch (TypeResolve(ref o, ref v))
            {
              case "Null":
                switch (c)
                {
                  case "<":
                    throw new Exception("\"<\" and \">\" not valid for null");
                  case ">":
                    throw new Exception("\"<\" and \">\" not valid for null");
                  case "=":
                    check = true;
                    break;
                }
                break;

              case "String":
                switch (c)
                {
                  case "<":
                    if (String.Compare((String)o, (String)v) < 0)
                      check = true;
                    break;
                  case ">":
                    if (String.Compare((String)o, (String)v) > 0)
                      check = true;
                    break;
                  case "=":
                    if (String.Compare((String)o, (String)v) == 0)
                      check = true;
                    break;
                  case "!":
                    if (String.Compare((String)o, (String)v) != 0)
                      check = true;
                    break;
                }
                break;

              case "Int64":
                switch (c)
                {
                  case "<":
                    if ((Int64)o < (Int64)v)
                      check = true;
                    break;
                  case ">":
                    if ((Int64)o > (Int64)v)
                      check = true;
                    break;
                  case "=":
                    if ((Int64)o == (Int64)v)
                      check = true;
                    break;
                  case "!":
                    if ((Int64)o != (Int64)v)
                      check = true;
                    break;
                }
                break;

              case "Decimal":
                switch (c)
                {
                  case "<":
                    if ((Decimal)o < (Decimal)v)
                      check = true;
                    break;
                  case ">":
                    if ((Decimal)o > (Decimal)v)
                      check = true;
                    break;
                  case "=":
                    if ((Decimal)o == (Decimal)v)
                      check = true;
                    break;
                  case "!":
                    if ((Decimal)o != (Decimal)v)
                      check = true;
                    break;
                }
                break;

              case "Boolean":
                switch (c)
                {
                  case "<":
                    throw new Exception("\"<\" and \">\" not valid for boolean");
                  case ">":
                    throw new Exception("\"<\" and \">\" not valid for boolean");
                  case "=":
                    if ((Boolean)o == (Boolean)v)
                      check = true;
                    break;
                  case "!":
                    if ((Boolean)o != (Boolean)v)
                      check = true;
                    break;
                }
                break;


              case "DateTime":
                switch (c)
                {
                  case "<":
                    if ((DateTime)o < (DateTime)v)
                      check = true;
                    break;
                  case ">":
                    if ((DateTime)o > (DateTime)v)
                      check = true;
                    break;
                  case "=":
                    if ((DateTime)o == (DateTime)v)
                      check = true;
                    break;
                  case "!":
                    if ((DateTime)o != (DateTime)v)
                      check = true;
                    break;
                }
                break;
            } //End Match
          } //End Else

          //Set or and
          switch (j.ToUpper())
          {
            case "OR":
              if (!r)
                r = check;
              break;

            case "AND":
              if (r)
                r = check;
              else
                r = false;
              break;
          } //End Match

          //Check and leave loop if at the end of line
          if (!paren && i == words.Count)
          {
            //Exit loop
            finish = true;
            continue;
          }

          //Check for parenthesis close
          w = this.GetWord(words, i++);
          if (this.IsParenOpen(w))
            throw new Exception("Unexpected parenthesis");
          else if (this.IsParenClose(w))
          {
            if (paren)
              finish = true;
            else
              throw new Exception("Unexpected parenthesis");
          }
          else
          {
            //Get condition or
            j = this.GetKeyword(w);

            //Match or and
            switch (j.ToUpper())
            {
              case "OR":
                j = "Or";
                break;
              case "AND":
                j = "And";
                break;
              default:
                throw new Exception("\"Or\" or \"And\" expected");
            }
          }

        } while (!finish); //End Loop

        //Return result
        return r;

      } //End Method

      ////////
      //Method
      ////////
      private bool BypassCode(bool stop_on_else)
      {
        //Declare
        bool r = false;
        bool finish = false;

        //Read data
        do
        {
          //Read next line
          this.ReadNext();

          //Read word
          ArrayList l = this.ReadWord();

          //Analize
          if (l.Count == 1)
          {
            TextParseWord w = (TextParseWord)l[0];
            if (w.index.Count == 0 && !w.quoted && w.type == "String")
            {
              //Check
              if (String.Compare(w.text, "If", true) == 0)
              {
                //Recursive call
                this.BypassCode(false);
              }
              else if (String.Compare(w.text, "EndIf", true) == 0)
              {
                //Finish
                finish = true;
              }
              else if (stop_on_else && String.Compare(w.text, "Else", true) == 0)
              {
                //Found, exit
                r = true;
                finish = true;
              }
            }
          }
        } while (!finish);

        //Return result
        return r;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyElse.
    protected class MyElse : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "Else"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Check
        if (words.Count == 0)
        {
          //Check for If
          bool z = true;
          try
          {
            StackObject o = this.StackPeek();
            if (o.data is String)
            {
              String s = (String)o.data;
              if (s == "If")
                z = false;
            }
          }
          catch
          {
            //Nothing
          }
          if (z)
            throw new Exception("Orphan \"Else\"");

          //Bypass the code
          if (this.BypassCode(true))
            throw new Exception("Orphan \"Else\"");

          //Pull from stack
          this.StackPull();
        }
        else
        {
          //Error
          throw new Exception("Syntax error");
        }

        //Return normal
        return null;

      } //End Method

      ////////
      //Method
      ////////
      private bool BypassCode(bool stop_on_else)
      {
        //Declare
        bool r = false;
        bool finish = false;

        //Read data
        do
        {
          //Read next line
          this.ReadNext();

          //Read word
          ArrayList l = this.ReadWord();

          //Analize
          if (l.Count == 1)
          {
            TextParseWord w = (TextParseWord)l[0];
            if (w.index.Count == 0 && !w.quoted && w.type == "String")
            {
              //Check
              if (String.Compare(w.text, "If", true) == 0)
              {
                //Recursive call
                this.BypassCode(false);
              }
              else if (String.Compare(w.text, "EndIf", true) == 0)
              {
                //Finish
                finish = true;
              }
              else if (stop_on_else && String.Compare(w.text, "Else", true) == 0)
              {
                //Found, exit
                r = true;
                finish = true;
              }
            }
          }
        } while (!finish);

        //Return result
        return r;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyEndIf.
    protected class MyEndIf : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "EndIf"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Check
        if (words.Count == 0)
        {
          //Check for If or Else
          bool z = true;
          try
          {
            StackObject o = this.StackPeek();
            if (o.data is String)
            {
              String s = (String)o.data;
              if (s == "If" || s == "Else")
                z = false;
            }
          }
          catch
          {
            //Nothing
          }
          if (z)
            throw new Exception("Orphan \"EndIf\"");

          //Pull stack
          this.StackPull();
        }
        else
        {
          //Error
          throw new Exception("Syntax error");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyDo.
    protected class MyDo : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "Do"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Check
        if (words.Count == 0)
        {
          //Push do on stack
          this.StackPush(new StackObject("Do"));
        }
        else
        {
          //Error
          throw new Exception("Syntax error");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyLoop.
    protected class MyLoop : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "Loop"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Declare
        bool check;
        string l;
        StackObject s;
        int i;


        //Check for do
        check = true;
        try
        {
          s = this.StackPeek();
          if (s.data is String)
          {
            l = (String)s.data;
            if (l == "Do")
              check = false;
          }
        }
        catch
        {
          //Nothing
        }
        if (check)
          throw new Exception("Orphan \"Loop\"");

        //Check condition
        check = false;
        i = 0;
        check = this.Condition(bank, words, ref i, false);

        //Process
        if (check)
        {
          //Reset to do
          this.StackLoop();
        }
        else
        {
          //Pull do from stack
          this.StackPull();
        }

        //Return normal
        return null;

      } //End Method

      ////////
      //Method
      ////////
      private TextParseWord GetWord(ArrayList words, int i)
      {
        //Declare
        TextParseWord t = null;

        //Get next word
        if (i < words.Count)
          t = (TextParseWord)words[i];
        else
          throw new Exception("Unexpected end of line");

        //Return found
        return t;

      } //End Method

      ////////
      //Method
      ////////
      private bool IsParenOpen(TextParseWord w)
      {
        //Declare
        bool ok = false;

        //Check
        if (w.index.Count == 0 && !w.quoted && w.type == "String" && w.text == "(")
          ok = true;

        //Return test result
        return ok;

      } //End Method

      ////////
      //Method
      ////////
      private bool IsParenClose(TextParseWord w)
      {
        //Declare
        bool ok = false;

        //Check
        if (w.index.Count == 0 && !w.quoted && w.type == "String" && w.text == ")")
          ok = true;

        //Return test result
        return ok;

      } //End Method

      ////////
      //Method
      ////////
      private bool Condition(Packet bank, ArrayList words, ref int i, bool paren)
      {
        //Declare
        bool r;
        String j;
        bool finish;
        TextParseWord w;
        Object o;
        String c;
        Object v;


        //Initialize
        r = false;
        j = "Or";

        //Loop for conditions
        finish = false;
        do
        {
          //Init check
          bool check = false;

          //Check for parenthesis open
          w = this.GetWord(words, i++);
          if (this.IsParenOpen(w))
          {
            //Recursive call
            check = this.Condition(bank, words, ref i, true);
          }
          else if (this.IsParenClose(w))
          {
            //Error
            throw new Exception("Unexpected parenthesis");
          }
          else
          {
            //Get first parameter
            o = this.GetObject(w, bank);

            //Get compare
            w = this.GetWord(words, i++);
            if (this.IsParenOpen(w) || this.IsParenClose(w))
              throw new Exception("Unexpected parenthesis");
            c = this.GetCompare(w);

            //Get second parameter
            w = this.GetWord(words, i++);
            if (this.IsParenOpen(w) || this.IsParenClose(w))
              throw new Exception("Unexpected parenthesis");
            v = this.GetObject(w, bank);


            //Compare
            switch (TypeResolve(ref o, ref v))
            {
              case "Null":
                switch (c)
                {
                  case "<":
                    throw new Exception("\"<\" and \">\" not valid for null");
                  case ">":
                    throw new Exception("\"<\" and \">\" not valid for null");
                  case "=":
                    check = true;
                    break;
                }
                break;

              case "String":
                switch (c)
                {
                  case "<":
                    if (String.Compare((String)o, (String)v) < 0)
                      check = true;
                    break;
                  case ">":
                    if (String.Compare((String)o, (String)v) > 0)
                      check = true;
                    break;
                  case "=":
                    if (String.Compare((String)o, (String)v) == 0)
                      check = true;
                    break;
                  case "!":
                    if (String.Compare((String)o, (String)v) != 0)
                      check = true;
                    break;
                }
                break;

              case "Int64":
                switch (c)
                {
                  case "<":
                    if ((Int64)o < (Int64)v)
                      check = true;
                    break;
                  case ">":
                    if ((Int64)o > (Int64)v)
                      check = true;
                    break;
                  case "=":
                    if ((Int64)o == (Int64)v)
                      check = true;
                    break;
                  case "!":
                    if ((Int64)o != (Int64)v)
                      check = true;
                    break;
                }
                break;

              case "Decimal":
                switch (c)
                {
                  case "<":
                    if ((Decimal)o < (Decimal)v)
                      check = true;
                    break;
                  case ">":
                    if ((Decimal)o > (Decimal)v)
                      check = true;
                    break;
                  case "=":
                    if ((Decimal)o == (Decimal)v)
                      check = true;
                    break;
                  case "!":
                    if ((Decimal)o != (Decimal)v)
                      check = true;
                    break;
                }
                break;

              case "Boolean":
                switch (c)
                {
                  case "<":
                    throw new Exception("\"<\" and \">\" not valid for boolean");
                  case ">":
                    throw new Exception("\"<\" and \">\" not valid for boolean");
                  case "=":
                    if ((Boolean)o == (Boolean)v)
                      check = true;
                    break;
                  case "!":
                    if ((Boolean)o != (Boolean)v)
                      check = true;
                    break;
                }
                break;


              case "DateTime":
                switch (c)
                {
                  case "<":
                    if ((DateTime)o < (DateTime)v)
                      check = true;
                    break;
                  case ">":
                    if ((DateTime)o > (DateTime)v)
                      check = true;
                    break;
                  case "=":
                    if ((DateTime)o == (DateTime)v)
                      check = true;
                    break;
                  case "!":
                    if ((DateTime)o != (DateTime)v)
                      check = true;
                    break;
                }
                break;
            } //End Match
          } //End Else

          //Set or and
          switch (j.ToUpper())
          {
            case "OR":
              if (!r)
                r = check;
              break;

            case "AND":
              if (r)
                r = check;
              else
                r = false;
              break;
          } //End Match

          //Check and leave loop if at the end of line
          if (!paren && i == words.Count)
          {
            //Exit loop
            finish = true;
            continue;
          }

          //Check for parenthesis close
          w = this.GetWord(words, i++);
          if (this.IsParenOpen(w))
            throw new Exception("Unexpected parenthesis");
          else if (this.IsParenClose(w))
          {
            if (paren)
              finish = true;
            else
              throw new Exception("Unexpected parenthesis");
          }
          else
          {
            //Get condition or
            j = this.GetKeyword(w);

            //Match or and
            switch (j.ToUpper())
            {
              case "OR":
                j = "Or";
                break;
              case "AND":
                j = "And";
                break;
              default:
                throw new Exception("\"Or\" or \"And\" expected");
            }
          }

        } while (!finish); //End Loop

        //Return result
        return r;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyMessOK.
    protected class MyMessOK : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "MessageOK"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 2)
        {
          //Get title word
          Object t = this.GetObject((TextParseWord)words[0], bank);

          //Check type
          if (t is String)
          {
            //Get message word
            Object m = this.GetObject((TextParseWord)words[1], bank);

            //Check message type
            if (m is String)
            {
              //Display
              MessageBox.Show((String)m, (String)t, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            else
            {
              //Error
              throw new Exception("Message - string expected");
            }
          }
          else
          {
            //Error
            throw new Exception("Message - string expected");
          }
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyMessYesNo.
    protected class MyMessYesNo : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "MessageYesNo"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 3)
        {
          //Get title word
          Object t = this.GetObject((TextParseWord)words[0], bank);

          //Check type
          if (t is String)
          {
            //Get message word
            Object m = this.GetObject((TextParseWord)words[1], bank);

            //Check message type
            if (m is String)
            {
              //Display
              bool r = false;
              if (MessageBox.Show((String)m, (String)t, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                r = true;

              //Attach result
              this.SetVariable((TextParseWord)words[2], bank, r);
            }
            else
            {
              //Error
              throw new Exception("Message - string expected");
            }
          }
          else
          {
            //Error
            throw new Exception("Message - string expected");
          }
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyMessOption.
    protected class MyMessOption : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "MessageOption"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 3)
        {
          //Get title word
          Object t = this.GetObject((TextParseWord)words[0], bank);

          //Check type
          if (t is String)
          {
            //Get option word
            Object o = this.GetObject((TextParseWord)words[1], bank);

            //Check option type
            if (o is String)
            {
              //Split options
              string[] t_opt = ((String)o).Split('|');

              //Display
              FormOption r = new FormOption(t_opt);
              r.Text = (String)t;
              r.SelNum = MyConvert.ToInt32(this.GetObject((TextParseWord)words[2], bank));
              r.ShowDialog();

              //Attach result
              this.SetVariable((TextParseWord)words[2], bank, r.SelNum);
            }
            else
            {
              //Error
              throw new Exception("Message - string expected");
            }
          }
          else
          {
            //Error
            throw new Exception("Message - string expected");
          }
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyToString.
    protected class MyToString : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "ToString"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 2)
        {
          //Get destination variable
          //Get source variable
          //Assign value
          Object o = this.GetObject((TextParseWord)words[1], bank);
          String r = MyConvert.ToString(o);
          this.SetVariable((TextParseWord)words[0], bank, r);
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyToInteger.
    protected class MyToInteger : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "ToInteger"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 2)
        {
          //Get destination variable
          //Get source variable
          //Assign value
          Object o = this.GetObject((TextParseWord)words[1], bank);
          Int64 r = MyConvert.ToInt64(o);
          this.SetVariable((TextParseWord)words[0], bank, r);
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyToDecimal.
    protected class MyToDecimal : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "ToDecimal"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 2)
        {
          //Get destination variable
          //Get source variable
          //Assign value
          Object o = this.GetObject((TextParseWord)words[1], bank);
          Decimal r = MyConvert.ToDecimal(o);
          this.SetVariable((TextParseWord)words[0], bank, r);
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyToBoolean.
    protected class MyToBoolean : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "ToBoolean"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 2)
        {
          //Get destination variable
          //Get source variable
          //Assign value
          Object o = this.GetObject((TextParseWord)words[1], bank);
          Boolean r = MyConvert.ToBoolean(o);
          this.SetVariable((TextParseWord)words[0], bank, r);
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyToDateTime.
    protected class MyToDateTime : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "ToDateTime"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 2)
        {
          //Get destination variable
          //Get source variable
          //Assign value
          Object o = this.GetObject((TextParseWord)words[1], bank);
          DateTime r = MyConvert.ToDateTime(o);
          if (r.Ticks == 0)
            r = DateTime.Today;
          this.SetVariable((TextParseWord)words[0], bank, r);
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyStrUpper.
    protected class MyStrUpper : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "StringUpper"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 2)
        {
          //Get variable
          Object o = this.GetObject((TextParseWord)words[0], bank);

          //Check type
          if (o is String)
          {
            //Assign result
            this.SetVariable((TextParseWord)words[1], bank, ((String)o).ToUpper());
          }
          else
          {
            //Error
            throw new Exception("Text - string expected");
          }
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyStrLower.
    protected class MyStrLower : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "StringLower"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 2)
        {
          //Get variable
          Object o = this.GetObject((TextParseWord)words[0], bank);

          //Check type
          if (o is String)
          {
            //Assign result
            this.SetVariable((TextParseWord)words[1], bank, ((String)o).ToLower());
          }
          else
          {
            //Error
            throw new Exception("Text - string expected");
          }
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyStrLetter.
    protected class MyStrLetter : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "StringLetter"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 2)
        {
          //Get variable
          Object o = this.GetObject((TextParseWord)words[0], bank);

          //Check type
          if (o is String)
          {
            //Assign result
            this.SetVariable((TextParseWord)words[1], bank, Library.UtilString.NormalLetter((String)o));
          }
          else
          {
            //Error
            throw new Exception("Text - string expected");
          }
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class


    ///////////////
    //INNER CLASS
    ///////////////
    //Implement MyStrDigit.
    protected class MyStrDigit : ScriptCommand
    {
      ////////
      //Public
      ////////
      public override String Keyword
      {
        get { return "StringDigit"; }
      }


      ////////
      //Method
      ////////
      public override Object Process(Packet bank, ArrayList words)
      {
        //Dispatch
        if (words.Count == 2)
        {
          //Get variable
          Object o = this.GetObject((TextParseWord)words[0], bank);

          //Check type
          if (o is String)
          {
            //Assign result
            this.SetVariable((TextParseWord)words[1], bank, Library.UtilString.NormalDigit((String)o));
          }
          else
          {
            //Error
            throw new Exception("Text - string expected");
          }
        }
        else
        {
          //Error
          throw new Exception("Wrong number of parameters");
        }

        //Return normal
        return null;

      } //End Method

    } //End Class

  } //End Class

} //End Namespace
