using System;
using System.Collections;
using System.Globalization;
using Library;

///////////////
//NAMESPACE LIBRARY
///////////////
namespace Library
{

  ///////////////
  //PUBLIC CLASS TEXT PARSE
  ///////////////
  //Read a script text word by word, line by line.
  public class TextParse
  {
    ///////////////
    //CLASS VARIABLES
    ///////////////
    private String text;
    private TextParseCursor cursor;


    ///////////////
    //CONSTRUCTOR
    ///////////////
    //Initialize a new instance of the TextParse class.
    public TextParse()
    {
      //Initialize
      this.text = "";
      this.cursor = new TextParseCursor();

    } //End Method


    ///////////////
    //PUBLIC PROPERTY
    ///////////////
    //The whole text has been read.
    public bool EndOfFile
    {
      get { return this.cursor.position >= this.text.Length; }
    }


    ///////////////
    //PUBLIC PROPERTY
    ///////////////
    //Number of the current line, from 1.
    public int LineNumber
    {
      get { return this.cursor.line; }
    }


    ///////////////
    //PUBLIC PROPERTY
    ///////////////
    //No word remains on the current line; set false to begin reading a line.
    public bool EndOfLine
    {
      get { return this.cursor.end_of_line; }
      set
      {
        this.cursor.end_of_line = value;
        if (!value)
          this.SkipSpace();
      }
    }


    ///////////////
    //PUBLIC PROPERTY
    ///////////////
    //A copy of the current place.
    public TextParseCursor TheCursor
    {
      get { return this.Copy(this.cursor); }
      set { this.cursor = this.Copy(value); }
    }


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Load a text and stand at its start.
    public void FileText(String text)
    {
      this.text = text;
      this.Rewind();

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Go back to the start of the text.
    public void Rewind()
    {
      this.cursor = new TextParseCursor();

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Drop the rest of the current line.
    public void SkipLine()
    {
      //Declare
      int n = this.text.Length;


      //Move after the line end
      while (this.cursor.position < n && this.text[this.cursor.position] != '\n')
        this.cursor.position++;
      if (this.cursor.position < n)
      {
        this.cursor.position++;
        this.cursor.line++;
      }
      this.cursor.end_of_line = true;

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Read the next word of the current line.
    public TextParseWord NextWord()
    {
      //Declare
      TextParseWord w = this.ReadWord();


      //Move to the next word or line
      this.SkipSpace();

      //Return word
      return w;

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Read one word, with its index.
    private TextParseWord ReadWord()
    {
      //Declare
      TextParseWord w = new TextParseWord();
      String symbols = "():;=+-*/<>!";
      String stops = " \t\r\n\"'[]" + symbols;
      int n = this.text.Length;
      int start = this.cursor.position;
      char c = this.text[start];


      if (c == '"' || c == '\'')
      {
        //Quoted word
        int end = start + 1;
        while (end < n && this.text[end] != c && this.text[end] != '\n')
          end++;
        if (end >= n || this.text[end] != c)
          throw new Exception("Missing quote");
        w.text = this.text.Substring(start + 1, end - start - 1);
        w.type = this.TypeOf(w.text);
        w.quoted = true;
        w.quote = c;
        this.cursor.position = end + 1;
      }
      else if (symbols.IndexOf(c) >= 0 && !(c == '-' && start + 1 < n && Char.IsDigit(this.text[start + 1]) && (start == 0 || " \t\r\n(=".IndexOf(this.text[start - 1]) >= 0)))
      {
        //Symbol word
        w.text = c.ToString();
        this.cursor.position = start + 1;
      }
      else
      {
        //Plain word
        int end = start + 1;
        while (end < n && stops.IndexOf(this.text[end]) < 0)
          end++;
        w.text = this.text.Substring(start, end - start);
        w.type = this.TypeOf(w.text);
        this.cursor.position = end;

        //Index words
        if (end < n && this.text[end] == '[')
        {
          this.cursor.position++;
          while (true)
          {
            this.SkipBlank();
            if (this.cursor.position >= n || this.text[this.cursor.position] == '\n')
              throw new Exception("Missing bracket");
            if (this.text[this.cursor.position] == ']')
              break;
            w.index.Add(this.ReadWord());
          }
          this.cursor.position++;
        }
      }

      //Return word
      return w;

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Name the kind of value that a text reads as.
    private String TypeOf(String t)
    {
      //Declare
      CultureInfo c = CultureInfo.InvariantCulture;
      Int64 a;
      Decimal d;
      Boolean b;
      DateTime e;


      //Match
      if (Int64.TryParse(t, NumberStyles.Integer, c, out a))
        return "Int64";
      if (t.IndexOf('.') >= 0 && Decimal.TryParse(t, NumberStyles.Number, c, out d))
        return "Decimal";
      if (Boolean.TryParse(t, out b))
        return "Boolean";
      if (DateTime.TryParse(t, c, DateTimeStyles.None, out e))
        return "DateTime";
      return "String";

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Skip spaces and tabs.
    private void SkipBlank()
    {
      while (this.cursor.position < this.text.Length && " \t\r".IndexOf(this.text[this.cursor.position]) >= 0)
        this.cursor.position++;

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Skip spaces, and the line end where no word remains.
    private void SkipSpace()
    {
      this.SkipBlank();
      if (this.EndOfFile)
        this.cursor.end_of_line = true;
      else if (this.text[this.cursor.position] == '\n')
        this.SkipLine();

    } //End Method


    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Copy a place.
    private TextParseCursor Copy(TextParseCursor c)
    {
      //Declare
      TextParseCursor r = new TextParseCursor();


      //Copy
      r.position = c.position;
      r.line = c.line;
      r.end_of_line = c.end_of_line;

      //Return copy
      return r;

    } //End Method

  } //End Class


  ///////////////
  //PUBLIC CLASS TEXT PARSE CURSOR
  ///////////////
  //A place in the text.
  public class TextParseCursor
  {
    public int position;
    public int line;
    public bool end_of_line;

    //Constructor
    public TextParseCursor()
    {
      this.position = 0;
      this.line = 1;
      this.end_of_line = true;
    }

  } //End Class


  ///////////////
  //PUBLIC CLASS TEXT PARSE WORD
  ///////////////
  //A word of the text.
  public class TextParseWord
  {
    public String text;
    public String type;
    public bool quoted;
    public char quote;
    public ArrayList index;

    //Constructor
    public TextParseWord()
    {
      this.text = "";
      this.type = "String";
      this.quoted = false;
      this.quote = '\0';
      this.index = new ArrayList();
    }

  } //End Class

} //End Namespace
