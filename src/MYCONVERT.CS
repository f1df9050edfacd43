using System;
using System.Globalization;
using Library;

///////////////
//NAMESPACE LIBRARY
///////////////
namespace Library
{

  ///////////////
  //PUBLIC CLASS MY CONVERT
  ///////////////
  //Conversions in invariant culture; null, or a value that does not convert, gives the empty value.
  public class MyConvert
  {
    ///////////////
    //PUBLIC METHOD
    ///////////////
    public static String ToString(Object o)
    {
      return Convert.ToString(o, CultureInfo.InvariantCulture);

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    public static Int32 ToInt32(Object o)
    {
      try { return Convert.ToInt32(o, CultureInfo.InvariantCulture); }
      catch { return 0; }

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    public static Int64 ToInt64(Object o)
    {
      try { return Convert.ToInt64(o, CultureInfo.InvariantCulture); }
      catch { return 0; }

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    public static Decimal ToDecimal(Object o)
    {
      try { return Convert.ToDecimal(o, CultureInfo.InvariantCulture); }
      catch { return 0; }

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    public static Boolean ToBoolean(Object o)
    {
      try { return Convert.ToBoolean(o, CultureInfo.InvariantCulture); }
      catch { return false; }

    } //End Method


    ///////////////
    //PUBLIC METHOD
    ///////////////
    public static DateTime ToDateTime(Object o)
    {
      try { return Convert.ToDateTime(o, CultureInfo.InvariantCulture); }
      catch { return new DateTime(0); }

    } //End Method

  } //End Class

} //End Namespace
