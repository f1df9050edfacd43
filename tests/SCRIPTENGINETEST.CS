using System;
using System.Collections;
using System.Windows.Forms;
using Library;
using Xunit;

///////////////
//NAMESPACE TESTS
///////////////
namespace Tests
{

  ///////////////
  //PUBLIC CLASS SCRIPT ENGINE TEST
  ///////////////
  public class ScriptEngineTest
  {
    ///////////////
    //PRIVATE METHOD
    ///////////////
    //Message of a script that fails.
    private String Fails(String script)
    {
      return Assert.Throws<Exception>(delegate { new ScriptEngine().Process(script, new Packet()); }).Message;

    } //End Method


    [Fact]
    public void ScriptReturnsValue()
    {
      //Declare
      Packet bank = new Packet();
      String script = "; comment\n\n   \nSet a = (2+3)*4-6/2 ; after a command\n\t\nSet s = \"two words\"\r\nSet d = -1.75 + a\nSet day = '2024-03-15'\nReturn d\n";


      Assert.Equal(5.25m, new ScriptEngine().Process(script, bank));
      Assert.Equal(7L, bank.GetValue("a"));
      Assert.Equal("two words", bank.GetValue("s"));
      Assert.Equal(new DateTime(2024, 3, 15), bank.GetValue("day"));
      Assert.Null(new ScriptEngine().Process("Return\n", bank));

    } //End Method


    [Fact]
    public void ParserErrors()
    {
      Assert.Equal("Library.ScriptEngine - Error on line 1 {Missing quote}", this.Fails("Set s = \"open\n"));
      Assert.Equal("Library.ScriptEngine - Error on line 1 {Invalid date literal}", this.Fails("Set s = 'text'\n"));
      Assert.Equal("Library.ScriptEngine - Error on line 3 {Command \"Foo\" not found}", this.Fails("Set x = 1\n\nFoo x\n"));

    } //End Method


    [Fact]
    public void DataWithProgram()
    {
      //Declare
      Packet bank = new Packet();
      ArrayList list = new ArrayList(new Object[] { 1L, 2L, 3L });
      String script = "Set i = 2\nSet total = price * list[i]\nSet list[4] = total\nSet none = list[9]\n"
        + "ExistValue \"price\" a\nExistValue \"missing\" b\nExistArray \"LIST\" c\nExistArray \"other\" d\n";


      bank.SetValue("price", 10);
      bank.SetArray("list", list);
      new ScriptEngine().Process(script, bank);
      Assert.Equal(30L, bank.GetValue("total"));
      Assert.Equal(new ArrayList(new Object[] { 1L, 2L, 3L, null, 30L }), bank.GetArray("list"));
      Assert.True(bank.TestValue("none"));
      Assert.Null(bank.GetValue("none"));
      Assert.Equal(new Object[] { true, false, true, false }, new Object[] { bank.GetValue("a"), bank.GetValue("b"), bank.GetValue("c"), bank.GetValue("d") });

    } //End Method


    [Fact]
    public void ControlFlow()
    {
      //Declare
      String script = "Set n = 0\n: top\nSet n = n + 1\nIf n < 3\n  Goto top\nEndIf\n"
        + "Set k = 0\nDo\n\n  Set k = k + 1\nLoop k < 4\n"
        + "If ( n = 3 And k = 4 ) Or False = True\n  If n > 5 Or k ! 4\n    Set r = \"wrong\"\n  Else\n    Set r = \"inner else\"\n  EndIf\nElse\n  Set r = \"outer else\"\nEndIf\n"
        + "Set r = \"n=\" + n + \" k=\" + k + \" \" + r\nReturn r\n";


      Assert.Equal("n=3 k=4 inner else", new ScriptEngine().Process(script, new Packet()));

    } //End Method


    [Fact]
    public void Conversions()
    {
      //Declare
      Packet bank = new Packet();
      String script = "ToInteger i \"42\"\nToDecimal d \"2.5\"\nToBoolean b \"true\"\nToString s 1.5\nToDateTime a \"2024-03-15\"\nToDateTime t \"\"\n";


      new ScriptEngine().Process(script, bank);
      Assert.Equal(42L, bank.GetValue("i"));
      Assert.Equal(2.5m, bank.GetValue("d"));
      Assert.Equal(true, bank.GetValue("b"));
      Assert.Equal("1.5", bank.GetValue("s"));
      Assert.Equal(new DateTime(2024, 3, 15), bank.GetValue("a"));
      Assert.Equal(DateTime.Today, bank.GetValue("t"));

    } //End Method


    [Fact]
    public void StringCommands()
    {
      //Declare
      Packet bank = new Packet();


      new ScriptEngine().Process("StringUpper \"abC\" u\nStringLower \"AbC\" l\nStringLetter \"a1 b2\" e\nStringDigit \"a1 b2\" g\n", bank);
      Assert.Equal("ABC abc ab 12", bank.GetValue("u") + " " + bank.GetValue("l") + " " + bank.GetValue("e") + " " + bank.GetValue("g"));

    } //End Method


    [Fact]
    public void ProgramCommand()
    {
      //Declare
      ScriptEngine engine = new ScriptEngine();
      Packet bank = new Packet();


      engine.Command(new Twice("Twice"));
      engine.Process("Set x = 4\nTwice y x\n", bank);
      Assert.Equal(8L, bank.GetValue("y"));
      Assert.Equal("Library.ScriptEngine - Invalid keyword \"2x\"", Assert.Throws<Exception>(delegate { engine.Command(new Twice("2x")); }).Message);
      Assert.Equal("Library.ScriptEngine - Duplicate keyword \"twice\"", Assert.Throws<Exception>(delegate { engine.Command(new Twice("twice")); }).Message);

    } //End Method


    [Fact]
    public void CommandErrors()
    {
      Assert.Equal("Library.ScriptEngine - Error on line 2 {Label \"nowhere\" not found}", this.Fails("Set x = 1\nGoto nowhere\n"));
      Assert.Equal("Library.ScriptEngine - Error on line 1 {Orphan \"Else\"}", this.Fails("Else\n"));
      Assert.Equal("Library.ScriptEngine - Error on line 1 {Orphan \"EndIf\"}", this.Fails("EndIf\n"));
      Assert.Equal("Library.ScriptEngine - Error on line 1 {Orphan \"Loop\"}", this.Fails("Loop 1 < 2\n"));
      Assert.Equal("Library.ScriptEngine - Error on line 1 {Type mismatch}", this.Fails("Set x = True + 1\n"));
      Assert.Equal("Library.ScriptEngine - Error on line 1 {Operator expected}", this.Fails("Set x = 1 2\n"));

    } //End Method


    [Fact]
    public void MessagesAskUser()
    {
      //Declare
      Packet bank = new Packet();
      ArrayList done = new ArrayList();
      DialogResult[] answers = { DialogResult.OK, DialogResult.Yes, DialogResult.No };
      int preselected = -1;
      Timer t = new Timer();


      //Answer each dialog once
      t.Interval = 200;
      t.Tick += delegate
      {
        foreach (Form f in Application.OpenForms)
        {
          if (done.Contains(f))
            continue;
          done.Add(f);
          FormOption o = f as FormOption;
          if (o == null)
            f.DialogResult = answers[done.Count - 1];
          else
          {
            preselected = o.SelNum;
            o.SelNum = 2;
            o.AcceptButton.PerformClick();
          }
          break;
        }
      };
      t.Start();

      bank.SetValue("choice", 1);
      new ScriptEngine().Process("MessageOK \"Title\" \"Hello\"\nMessageYesNo \"Title\" \"Go on?\" a\nMessageYesNo \"Title\" \"Again?\" b\nMessageOption \"Pick\" \"A|B|C\" choice\n", bank);
      t.Stop();
      Assert.Equal(4, done.Count);
      Assert.Equal(true, bank.GetValue("a"));
      Assert.Equal(false, bank.GetValue("b"));
      Assert.Equal(1, preselected);
      Assert.Equal(2, bank.GetValue("choice"));

    } //End Method


    ///////////////
    //INNER CLASS
    ///////////////
    //A program's own command: Twice dest source.
    private class Twice : ScriptCommand
    {
      private String keyword;

      public Twice(String keyword)
      {
        this.keyword = keyword;
      }

      public override String Keyword
      {
        get { return this.keyword; }
      }

      public override Object Process(Packet bank, ArrayList words)
      {
        this.SetVariable((TextParseWord)words[0], bank, MyConvert.ToInt64(this.GetObject((TextParseWord)words[1], bank)) * 2);
        return null;
      }

    } //End Class

  } //End Class

} //End Namespace
