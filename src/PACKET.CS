using System;
using System.Collections;
using Library;

///////////////
//NAMESPACE LIBRARY
///////////////
namespace Library
{

  ///////////////
  //PUBLIC CLASS PACKET
  ///////////////
  //Named values and named arrays that a program hands to a script.
  public class Packet
  {
    ///////////////
    //CLASS VARIABLES
    ///////////////
    private Hashtable values;
    private Hashtable arrays;


    ///////////////
    //CONSTRUCTOR
    ///////////////
    //Initialize a new instance of the Packet class.
    public Packet()
    {
      //Initialize
      this.values = new Hashtable(StringComparer.OrdinalIgnoreCase);
      this.arrays = new Hashtable(StringComparer.OrdinalIgnoreCase);

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Get a value, null when absent.
    public Object GetValue(String name)
    {
      return this.values[name];

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Set a value.
    public void SetValue(String name, Object value)
    {
      this.values[name] = value;

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Get an array, null when absent.
    public ArrayList GetArray(String name)
    {
      return (ArrayList)this.arrays[name];

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Set an array.
    public void SetArray(String name, ArrayList value)
    {
      this.arrays[name] = value;

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Check for a value.
    public bool TestValue(String name)
    {
      return this.values.ContainsKey(name);

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    //Check for an array.
    public bool TestArray(String name)
    {
      return this.arrays.ContainsKey(name);

    } //End Method

  } //End Class

} //End Namespace
