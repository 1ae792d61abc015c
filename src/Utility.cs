/*
 * Gathers shared static helpers for the program. They read and write INI-file settings through
 * native profile calls, and set window, menu and control states, assigning only when the value
 * differs. They map ground numbers to indexes, display names and layer names, and ensure drawing
 * layers exist by copying style from the layer of the same name in Program.Defaults.Document. They
 * also get and set typed extended properties on primaries, convert numbers between metre-based
 * units and the document's units, and bracket undo groups. UndoBegin's returned redo length must
 * be passed to the matching UndoEnd, and BeginWCS is undone by UpdateUCS.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Actions;
using VectorDraw.Professional.UndoRedo;
using System.ComponentModel; // CancelEventArgs
using System.Reflection; // MethodInfo
using Microsoft.Win32;


namespace mm {
  /// <summary>
  /// Stateless helpers; every member is static and works only on the arguments it receives and on
  /// Program-level objects such as Program.IniFile and Program.Defaults.
  /// </summary>
  static class Utility {

    /* Application settings */


    public static string SettingRead(string section, string key, string defvalue) {
      // The buffer holds 2048 chars, and the native call truncates a longer stored value to fit.
      char[] val = new char[2 * 1024];
      int num = NativeMethods.GetPrivateProfileString(section, key, "", val, (uint) val.Length, Program.IniFile);
      // num is the count of chars copied. Because the native default is "", a missing key and a
      // key with an empty value both give 0 and return defvalue.
      if(num != 0)
        return new string(val, 0, num);
      else
        return defvalue;
    }

    public static int SettingRead(string section, string key, int defvalue) {
      // Reads with an empty default so a missing key fails TryParse and defvalue stands; for
      // example "12" gives 12, while "abc" or "" keep defvalue.
      string s = SettingRead(section, key, "");
      if(Int32.TryParse(s, out int value))
        defvalue = value;
      return defvalue;
    }

    public static void SettingWrite(string section, string key, string value) {
      NativeMethods.WritePrivateProfileString(section, key, value, Program.IniFile);
    }

    public static void SettingWrite(string section, string key, int value) {
      NativeMethods.WritePrivateProfileString(section, key, value.ToString(), Program.IniFile);
    }


    /* Window settings */


    public static void EnableCloseBox(System.Windows.Forms.Form form, bool value) {
      // Reading form.Handle creates the window handle if it does not exist yet; a zero menu handle
      // skips the change.
      IntPtr system_menu = NativeMethods.GetSystemMenu(form.Handle, false);
      // EnableMenuItem is passed a fixed command id with flag 0 to enable or 1 to disable.
      if(system_menu != IntPtr.Zero)
        NativeMethods.EnableMenuItem(system_menu, 61536, value ? 0 : 1);
    }


    /* Menu utilities */

    public static void MenuCheck(System.Windows.Forms.ToolStripButton btn, bool check) {
      // Like every MenuCheck and MenuEnable overload, this assigns only when the state differs, so
      // an unchanged state causes no property write on the control.
      if(btn.Checked != check)
        btn.Checked = check;
    }

    public static void MenuCheck(System.Windows.Forms.ToolStripMenuItem btn, bool check) {
      if(btn.Checked != check)
        btn.Checked = check;
    }

    public static void MenuCheck(DevComponents.DotNetBar.ButtonItem btn, bool check) {
      if (btn.Checked != check)
        btn.Checked = check;
    }

    public static void MenuCheck(DevComponents.DotNetBar.ButtonItem btn, bool check, bool split) {
      if(btn.Checked != check)
        btn.Checked = check;
      // With split requested, SplitButton is kept opposite to check: a checked button loses its
      // split part and an unchecked one regains it.
      if(split) {
        if(btn.SplitButton == check)
          btn.SplitButton = !check;
      }
    }


    public static void MenuEnable(DevComponents.DotNetBar.BaseItem btn, bool enable) {
      if(btn.Enabled != enable)
        btn.Enabled = enable;
    }

    public static void MenuEnable(System.Windows.Forms.ToolStripItem btn, bool enable) {
      if(btn.Enabled != enable)
        btn.Enabled = enable;
    }

    public static void MenuEnable(Control ctl, bool enable) {
      if(ctl.Enabled != enable) {
        // Refresh repaints at once so the new enabled or disabled look shows without waiting for
        // the next paint.
        ctl.Enabled = enable;
        ctl.Refresh();
      }
    }

    public static void Beep() {
      System.Media.SystemSounds.Beep.Play();
    }


    /* Strings */

    public static bool StringEmpty(string str) {
      return String.IsNullOrEmpty(str);
    }

    public static bool StringEqual(string a, string b) {
      return String.Equals(a, b, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Null yields "" so callers can display or compare the result without a null check.
    /// </summary>
    public static string StringValue(object o) {
      if(o != null)
        return o.ToString();
      else
        return "";
    }


    /* Misc. */

    public static int Percent(long current, long maximum) {
      // The ratio is taken in double and then clamped to 0..100; for example 50 of 200 gives 25,
      // 250 of 200 gives 125 and is clamped to 100, and a negative current gives 0.
      int pct = checked((int) (current / (double) maximum * 100));
      if(pct > 100) pct = 100;
      if(pct < 0) pct = 0;
      return pct;
    }


    /* Selection */

    public static void SelectNone(vdSelection selection) {
      // An empty selection is left alone, so no events are frozen and no redraw is requested.
      if(selection.Count != 0) {
        // Selection events, document modify events and undo recording are suspended so that
        // clearing highlights records nothing. They are restored in reverse order below, and each
        // Push must stay matched by its Pop.
        selection.FreezeEvents = true;
        selection.Document.FreezeModifyEvents.Push(true);
        selection.Document.UndoHistory.PushEnable(false);
        // The count is captured once in i before the loop runs.
        for(int i = selection.Count, i2 = 0; i2 < i; i2++) {
          var fig = selection[i2];
          fig.HighLight = false;
          fig.ShowGrips = false;
        }
        // Highlight and grip flags are reset first, while the figures are still reachable through
        // the selection, and only then is the selection emptied and the document redrawn.
        selection.RemoveAll();
        selection.Document.Invalidate();
        selection.Document.UndoHistory.PopEnable();
        selection.Document.FreezeModifyEvents.Pop();
        selection.FreezeEvents = false;
      }
    }


    /* Layers */

    public static bool LayerEnable(vdLayer layer) {
      // Returns true only when a frozen layer was thawed; a locked layer is unlocked without
      // changing the result.
      bool b = false;
      if(layer.Frozen) {
        layer.Invalidate();
        layer.Frozen = false;
        layer.Update();
        layer.Invalidate();
        b = true;
      }

      if(layer.Lock)
        layer.Lock = false;

      return b;
    }

    public static vdLayer LayerEnsure(vdDocument document, string layername) {
      vdLayer l = document.Layers.FindName(layername);
      // A layer that exists and is not deleted keeps its own style. A deleted layer is revived in
      // place, a missing one is added, and in both cases line type, weight and colour are taken
      // from the defaults layer of the same name.
      if(l == null || l.Deleted) {
        if(l == null) {
          l = document.Layers.Add(layername);
        }
        var l2 = Program.Defaults.Document.Layers.FindName(layername);
        // The defaults line type is cloned into this document when the document's collection lacks
        // it, before the layer's LineType is assigned.
        if(!document.LineTypes.FindItem(l2.LineType)) {
          document.LineTypes.AddItem(l2.LineType.Clone(document) as vdLineType);
        }
        l.Deleted = false;
        l.LineType = l2.LineType;
        l.LineWeight = l2.LineWeight;
        l.PenColor = l2.PenColor;
      }
      // Runs even for an existing layer, so the returned layer is always unfrozen and unlocked.
      LayerEnable(l);
      return l;
    }

    public static vdLayer GroundLayerEnsure(vdDocument document, string groundnumber) {
      // The name comes from a layer already tagged with this ground number, so a renamed ground
      // layer is reused; otherwise the generated default name is used.
      string layername = GroundLayerName(document, groundnumber);

      vdLayer l = document.Layers.FindName(layername);
      if(l == null || l.Deleted) {
        if(l == null) {
          l = document.Layers.Add(layername);
        }
        var l2 = Program.Defaults.Document.Layers.FindName(layername);
        // Ground numbers without a layer of their own in the defaults document take their style
        // from the defaults layer named "Uusi".
        if(l2 == null) l2 = Program.Defaults.Document.Layers.FindName("Uusi");
        if(!document.LineTypes.FindItem(l2.LineType)) {
          document.LineTypes.AddItem(l2.LineType.Clone(document) as vdLineType);
        }
        l.Deleted = false;
        l.LineType = l2.LineType;
        l.LineWeight = l2.LineWeight;
        l.PenColor = l2.PenColor;
        // Tagging the layer with its ground number is what lets GroundLayerName find it again
        // later under any name.
        PropertySet(l, "MM_GROUNDLEVEL", groundnumber);
        // The layer's pen colour gets an alpha blending value of 127.
        l.PenColor.AlphaBlending = 127; // <- ugh!
      }

      LayerEnable(l);

      return l;
    }

    // maarataan käyttäjän luoma pintatyyppi
    public static vdLayer UserGroundLayerCreate(vdDocument document, string layername) {
      vdLayer l = document.Layers.FindName(layername);
      if(l == null || l.Deleted) {
        if(l == null) {
          l = document.Layers.Add(layername);
        }
        // User-created ground layers always take their style from the "Uusi" defaults layer,
        // whatever their name.
        var l2 = Program.Defaults.Document.Layers.FindName("Uusi");
        if(!document.LineTypes.FindItem(l2.LineType)) {
          document.LineTypes.AddItem(l2.LineType.Clone(document) as vdLineType);
        }
        l.Deleted = false;
        l.LineType = l2.LineType;
        l.LineWeight = l2.LineWeight;
        l.PenColor = l2.PenColor;
        // The "user" tag is what UserGroundLayerNames looks for.
        PropertySet(l, "MM_GROUNDLEVEL", "user");
        l.PenColor.AlphaBlending = 127; // <- ugh!
      }

      LayerEnable(l);

      return l;
    }

    // hae käyttäjän luomat pintatyypit (kerrosnimet)
    public static string[] UserGroundLayerNames(vdDocument doc) {
      var layernames = new List<string>();
      // Collects non-deleted layers whose MM_GROUNDLEVEL value is a string equal to "user" in any
      // letter case, then sorts the names.
      foreach(vdLayer l in doc.Layers) {
        if(l.Deleted) continue;
        var p = l.XProperties.FindName("MM_GROUNDLEVEL");
        if(p != null && p.PropValue != null) {
          string n = p.PropValue as string;
          if(n != null) {
            n = n.ToLower();
            if(n == "user") {
              layernames.Add(l.Name);
            }
          }
        }
      }
      layernames.Sort();
      return layernames.ToArray();
    }


    public static string GroundLayerName(vdDocument document, string groundnumber) {
      // Returns the first layer whose MM_GROUNDLEVEL string equals groundnumber exactly and
      // case-sensitively; deleted layers are not skipped here.
      foreach(vdLayer l in document.Layers) {
        var p = l.XProperties.FindName("MM_GROUNDLEVEL");
        if(p != null && p.PropValue != null) {
          string n = p.PropValue as string;
          if(n != null && n == groundnumber) {
            return l.Name;
          }
        }
      }
      return GroundLayerDefaultName(groundnumber);
    }

    /// <summary>
    /// For example, "2T" gives "_02T" plus " " plus GroundName(2), which is "_02T Tulkittu
    /// kalliopinta". "41" has index 17 and gives "_41 Maakerrosrajapinta", while an unlisted "99"
    /// gives just "_99".
    /// </summary>
    public static string GroundLayerDefaultName(string groundnumber) {
      string ln = "_";
      string n;
      switch(groundnumber) {
      case "1": n = "01"; break;
      case "2": n = "02"; break;
      case "2T": n = "02T"; break;
      case "3": n = "03"; break;
      case "4": n = "04"; break;
      case "5": n = "05"; break;
      case "6": n = "06"; break;
      case "7": n = "07"; break;
      case "8": n = "08"; break;
      case "9": n = "09"; break;
      default: n = groundnumber; break;
      }
      ln = ln + n;
      int idx = GroundIndex(groundnumber);
      if(idx != -1) {
        ln = ln + " " + GroundName(idx);
      }

      return ln;
    }

    public static string GroundName(int index) {
      // The array is indexed by the zero-based position from GroundIndex, so the trailing comments
      // count from 1 and index 0 is the first name. The order must stay parallel with the
      // ground-number arrays, and all three hold 24 entries.
      string[] names =
      {
        "Maanpinta", // 1
        "Kalliopinta",
        "Tulkittu kalliopinta",
        "Pinta 3",
        "Pinta 4",
        "Pinta 5",
        "Maalaatikko", // 7
        "Irtilouhinta",
        "Valekallio",
        "Kartoituspinta",
        "Ylin yhdistelmäpinta", // 11
        "Rakennepinta",
        "Suodatinkerros",
        "Jakava kerros",
        "Kantava kerros",
        "Päällyste", // 16
        "Luiskan täyttö",
        "Maakerrosrajapinta",
        "Pohjavesipinta",
        "Orsivesipinta",
        "Massanvaihdon tavoitepinta", // 21
        "Syvästabiloinnin tavoitepinta",
        "Paalutuksen tavoitepinta",
        "Tarkastuspisteet", // 24
      };

      // An index out of range, including -1 from an unknown ground number, gives "".
      if(index >= 0 && index < names.Length)
        return names[index];
      else
        return "";
    }

    public static int GroundIndex(string groundnumber) {
      string[] gnums =
      {
        "1", // 1
        "2",
        "2T",
        "3",
        "4",
        "5",
        "6",
        "7",
        "8",
        "9",
        "10", // 11
        "11",
        "12",
        "13",
        "14",
        "15",
        "16", // 17
        "41",
        "42",
        "43",
        "44",
        "45", // 22
        "46",
        "9001"
      };

      // The match is exact and case-sensitive, so "2t" does not find "2T"; -1 means the number is
      // not listed.
      int index = -1;
      for(int i = 0; i < gnums.Length; i++) {
        if(gnums[i] == groundnumber) {
          index = i;
          break;
        }
      }
      return index;
    }

    public static string GroundNumber(int groundindex) {
      string[] gnums =
      {
        "1", // 1
        "2",
        "2T",
        "3",
        "4",
        "5",
        "6",
        "7",
        "8",
        "9",
        "10", // 11
        "11",
        "12",
        "13",
        "14",
        "15",
        "16", // 17
        "41",
        "42",
        "43",
        "44",
        "45", // 22
        "46",
        "9001"
      };

      // This is the inverse of GroundIndex over the same list; an index outside 0..23 gives null.
      if(groundindex >= 0 && groundindex < gnums.Length)
        return gnums[groundindex];

      return null;
    }


    /* Entity types */
    public static string EntityTypeName(vdFigure fig) {
      // The tests are independent ifs with no else, so when a figure matches several of them the
      // last matching test sets the name. A figure matching none keeps the initial value.
      string sType = "Tuntematon";

      if(fig is vd3DFace)
        sType = "Pinta (yksittäinen)";
      if(fig is vdAttrib)
        sType = "Ominaistieto";
      if(fig is vdCircle)
        sType = "Ympyrä";
      if(fig is vdArc)
        sType = "Kaari";
      if(fig is vdDimension)
        sType = "Mitoitus";
      if(fig is vdEllipse)
        sType = "Ellipsi";
      if(fig is vdImage)
        sType = "Kuva";
      if(fig is vdInsert) {
        // For an insert, the marker properties are checked in the fixed order MM_PNT, MM_CTL,
        // MM_PLN, then MMIFC_GUID.
        if(fig.XProperties.FindName("MM_PNT") != null)
          sType = "Mittapiste";
        else if(fig.XProperties.FindName("MM_CTL") != null)
          sType = "Tarkesijainti";
        else if(fig.XProperties.FindName("MM_PLN") != null)
          sType = "Suunnitelmasijainti";
        else if(fig.XProperties.FindName("MMIFC_GUID") != null)
          sType = "IFC-kappale";
        else
          sType = "Kuvalohko";
      }
      if(fig is vdLeader)
        sType = "Nuoli";
      if(fig is vdLight)
        sType = "Valonlähde";
      if(fig is vdLine)
        sType = "Viiva";
      if(fig is vdMText)
        sType = "Teksti (monirivi)";
      if(fig is vdPoint)
        sType = "Piste";
      if(fig is vdPointCloud)
        sType = "Pistepilvi";
      if(fig is vdPolyface) {
        if(fig.XProperties.FindName("MMIFC_GUID") != null)
          sType = "IFC-kappale";
        else
          sType = "Pinta";
      }
      if(fig is vdPolyhatch)
        sType = "Täyttö";
      if(fig is vdPolyline)
        sType = "Murtoviiva";
      if(fig is vdRect)
        sType = "Suorakaide";
      if(fig is vdText)
        sType = "Teksti";
      if(fig is vdViewport)
        sType = "Näyttöalue";

      return sType;
    }


    /* Custom properties */


    public static int PropertyGet(vdPrimary item, string name, int defvalue) {
      int num = defvalue;
      var xp = item.XProperties.FindName(name);
      // The stored value is used only when the property exists, is not marked deleted and holds a
      // boxed int; a stored double or string returns defvalue.
      if(xp != null && !xp.Deleted) {
        var o = xp.PropValue;
        if(o is int)
          num = (int) o;
      }
      return num;
    }

    public static string PropertyGet(vdPrimary item, string name, string defvalue) {
      string num = defvalue;
      var xp = item.XProperties.FindName(name);
      if(xp != null && !xp.Deleted) {
        var o = xp.PropValue;
        if(o is string)
          num = (string) o;
      }
      return num;
    }

    public static double PropertyGet(vdPrimary item, string name, double defvalue) {
      double num = defvalue;
      var xp = item.XProperties.FindName(name);
      if(xp != null && !xp.Deleted) {
        var o = xp.PropValue;
        if(o is Double)
          num = (Double) o;
      }
      return num;
    }

    // A numeric value stored as int or double, 0 when absent.
    public static double PropertyGet(vdPrimary item, string name) {
      // The int lookup runs first with default 0, and its result becomes the default for the
      // double lookup. A stored int 5 gives 5.0, a stored double 2.5 gives 2.5, and an absent
      // property gives 0.
      return PropertyGet(item, name, (double) PropertyGet(item, name, 0));
    }


    public static void PropertySet(vdPrimary item, string name, int value) {
      // A null item is ignored. A missing property is added and a deleted one is revived, and the
      // value is written only when it differs.
      if(item != null) {
        var xp = item.XProperties.FindName(name);
        if(xp == null)
          xp = item.XProperties.Add(name);
        if(xp.Deleted)
          xp.Deleted = false;
        if(xp.PropValue == null || (int) xp.PropValue != value)
          xp.PropValue = value;
      }
    }

    public static void PropertySet(vdPrimary item, string name, string value) {
      if(item != null) {
        var xp = item.XProperties.FindName(name);
        if(xp == null)
          xp = item.XProperties.Add(name);
        if(xp.Deleted)
          xp.Deleted = false;
        // The comparison ignores case, so a new value differing only in letter case leaves the
        // stored string unchanged.
        if(!StringEqual((string) xp.PropValue, value))
          xp.PropValue = value;
      }
    }

    public static void PropertySet(vdPrimary item, string name, double value) {
      if(item != null) {
        vdXProperty xp = item.XProperties.FindName(name);
        if(xp == null)
          xp = item.XProperties.Add(name);
        if(xp.Deleted)
          xp.Deleted = false;
        if(xp.PropValue == null || (double) xp.PropValue != value)
          xp.PropValue = value;
      }
    }

    /// <summary>
    /// Clearing only marks the property deleted; the getters then treat it as absent and a later
    /// PropertySet revives it.
    /// </summary>
    public static void PropertyClear(vdPrimary item, string name) {
      if(item != null) {
        vdXProperty xp = item.XProperties.FindName(name);
        if(xp != null) {
          xp.Deleted = true;
        }
      }
    }

    /* Units */

    // UnitIsMM(doc)==false tarkoittaa metrejä

    public static bool UnitIsMM(vdDocument doc) {
      // Any insertion unit other than metres counts as millimetres here.
      return doc.InsUnits != vdDocument.InsUnitsEnum.InsUnitMeters;
    }

    public enum NumberUnit {
      Drawing,
      m,
      mm,
      m2,
      m3,
      Scale,
      Angle,
      Pcs,
      Neutral
    };

    // Drawing: riippuu dokumentin asetuksista
    // m, mm, m2, m3: metrien yksiköitä
    public static bool NumberValidate(vdDocument doc, string text, out double number, double def, NumberUnit unit, bool allowempty = false) {
      bool ok = false;
      // Empty text takes def and succeeds only when allowempty is true. Other text is parsed with
      // the invariant culture, so "1.5" parses but "1,5" does not, and failed parsing takes def
      // with false.
      if(StringEmpty(text)) {
        number = def;
        ok = allowempty;
      } else if(Double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number)) {
        ok = true;

      } else {
        number = def;
      }

      // The unit conversion is applied to whatever number now holds, including def. With unit m in
      // a millimetre document, "1.5" becomes 1500.
      switch(unit) {
      case NumberUnit.m:
        if(UnitIsMM(doc)) number *= 1000.0;
        break;

      case NumberUnit.mm:
        if(!UnitIsMM(doc)) number /= 1000.0;
        break;

      case NumberUnit.m2:
        if(UnitIsMM(doc)) number *= 1000000.0;
        break;

      case NumberUnit.m3:
        if(UnitIsMM(doc)) number *= 1000000000.0;
        break;

      case NumberUnit.Angle:
        // Grads are first turned into degrees and then into radians; for example 100 grad becomes
        // 90 degrees and then about 1.5708 radians.
        if(doc.aunits.UType == AUnits.AUnitType.Grad) number = number * 360.0 / 400.0; // VectorDraw 7.0.10100
        number = Globals.DegreesToRadians(number);
        break;

      case NumberUnit.Pcs:
        // For Pcs the result depends only on the parsed number: "3" succeeds as 3, while "3.5"
        // fails and leaves 3.5 in number.
        double num_i = Math.Truncate(number);
        ok = number == num_i;
        if(ok) number = num_i;
        break;

      case NumberUnit.Drawing:
        break;

      case NumberUnit.Neutral:
        break;

      default:
        break;
      }

      return ok;
    }

    public static double NumberValue(vdDocument doc, string text, NumberUnit unit) {
      double number;
      // Any failure, including empty text, gives NaN.
      if(NumberValidate(doc, text, out number, Double.NaN, unit, false))
        return number;
      else
        return Double.NaN;
    }

    // tarkkuus luvun mukaan
    public static string NumberFormat(MasterForm master, double number, NumberUnit unit) {
      // Mirrors NumberValidate by converting from document units back to the named unit and
      // choosing decimals from the settings. For example, 1500 shown as m in a millimetre document
      // with PrecisionM 3 becomes "1.500"; NaN gives "".
      if(Double.IsNaN(number)) return "";

      short prec = 0;
      switch(unit) {
      case NumberUnit.Drawing: // [mm tai m]
        if(UnitIsMM(master.Document))
          prec = master.Settings.PrecisionMM;
        else
          prec = master.Settings.PrecisionM;
        break;

      case NumberUnit.m:
        if(UnitIsMM(master.Document)) number /= 1000;
        prec = master.Settings.PrecisionM;
        break;

      case NumberUnit.mm:
        if(!UnitIsMM(master.Document)) number *= 1000;
        prec = master.Settings.PrecisionMM;
        break;

      case NumberUnit.m2:
        if(UnitIsMM(master.Document)) number /= 1000000;
        prec = master.Settings.PrecisionM;
        break;

      case NumberUnit.m3:
        if(UnitIsMM(master.Document)) number /= 1000000000;
        prec = master.Settings.PrecisionM;
        break;

      case NumberUnit.Scale:
        prec = master.Document.aunits.Precision;
        break;

      case NumberUnit.Angle:
        number = Globals.RadiansToDegrees(number);
        if(master.Document.aunits.UType == AUnits.AUnitType.Grad) number = number * 400.0 / 360.0; // VectorDraw 7.0.10100
        prec = master.Document.aunits.Precision;
        break;

      case NumberUnit.Pcs:
        prec = 0;
        break;

      case NumberUnit.Neutral:
        break;

      default:
        break;
      }

      // Neutral numbers are printed with default invariant formatting and no fixed decimal count.
      if(unit != NumberUnit.Neutral) {
        var fmt = String.Format("0.{0}", new String('0', prec));
        return number.ToString(fmt, System.Globalization.CultureInfo.InvariantCulture);
      } else {
        return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
      }

    }


    // Ellipsis
    public static string EllipsisText(string text, System.Drawing.Font font, System.Drawing.Size size) {
      // The text is copied into a new string because ModifyString writes the shortened text into
      // the string it is given. The copy keeps the caller's string unchanged, and the result is
      // cut at the first null char the rewrite leaves behind.
      char[] chars = text.ToCharArray();
      string str = new string(chars);
      System.Windows.Forms.TextRenderer.MeasureText(str, font, size,
        System.Windows.Forms.TextFormatFlags.ModifyString |
        System.Windows.Forms.TextFormatFlags.PathEllipsis);
      int index = str.IndexOf('\0');
      if(index != -1)
        str = str.Substring(0, index);

      return str;
    }


    public static void AssociateFiles(string extension, string description) {
      // Deleting the old keys fails with an exception when they do not exist, and that failure is
      // ignored.
      try {
        // Delete the key if it allready exits
        Registry.ClassesRoot.DeleteSubKeyTree(extension);
        Registry.ClassesRoot.DeleteSubKeyTree(description);

      } catch(Exception) { }

      // Maps the extension to the description class, then sets the class's default icon to the
      // executable's first icon and its open command to the executable with the file path quoted
      // as %1. Any exception abandons the remaining keys silently.
      try {
        // Associate the extension with the description class
        RegistryKey key = Registry.ClassesRoot.CreateSubKey(extension);
        key.SetValue("", description);
        key.Close();

        // Register the description class
        key = Registry.ClassesRoot.CreateSubKey(description);
        key.SetValue("", description);  //Commands register their menu items from here.
        key.Close();

        //  Register default icon
        key = Registry.ClassesRoot.CreateSubKey(description + @"\DefaultIcon");
        key.SetValue("", Application.ExecutablePath + ",0");
        key.Close();

        // Register some command lines
        key = Registry.ClassesRoot.CreateSubKey(description + @"\Shell\open\Command");
        key.SetValue("", "\"" + Application.ExecutablePath + "\" \"%1\"");
        key.Close();

      } catch(Exception) { }

    }

    // lista (combobox) leveys tasan niin laajaksi kuin lista on
    public static int ListWidth(ComboBox list) {
      // Measures each item with the list's font and returns the larger of the control's current
      // width and the widest item. The foreach casts each item to string, so a non-string item
      // throws.
      int width = 0;
      System.Drawing.Graphics g = list.CreateGraphics();
      foreach(string s in list.Items) {
        width = Math.Max(width, (int) g.MeasureString(s, list.Font).Width);
      }
      g.Dispose();
      return Math.Max(list.Width, width);
    }

    // Suorita kontrollin vahvistustarkastus.
    // TextBox.Text- ja ComboBox.Text-kenttien OnValidating-UI:ssa on suojattu muuttuja,
    // joka täytyy kutsua epäsuorasti
    public static bool CheckValidation(Control c) {
      // Calls the protected OnValidating through reflection so the control's Validating handlers
      // run. A handler that sets Cancel makes this return false, and any other control type
      // returns true.
      if(c is TextBox || c is ComboBox) {
        var meth = c.GetType().GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance);
        if(meth != null) {
          var args = new CancelEventArgs();
          meth.Invoke(c, new object[] { args });
          if(args.Cancel)
            return false;
        }
      }

      return true;
    }


    // tarkista, että kerros on olemassa ja se on käytössä
    public static void EnsureLayer(vdDocument doc, string name) {
      vdLayer l = doc.Layers.FindName(name);
      // Same create-or-revive pattern as LayerEnsure, except the lock state is left alone and the
      // layer becomes the document's active layer.
      if(l == null || l.Deleted) {
        if(l == null) {
          l = doc.Layers.Add(name);
        }
        var l2 = Program.Defaults.Document.Layers.FindName(name);
        if(!doc.LineTypes.FindItem(l2.LineType)) {
          doc.LineTypes.AddItem(l2.LineType.Clone(doc) as vdLineType);
        }
        l.Deleted = false;
        l.LineType = l2.LineType;
        l.LineWeight = l2.LineWeight;
        l.PenColor = l2.PenColor;
        l.Deleted = false;
      }

      if(l.Frozen) {
        l.Frozen = false;
        l.Update();
        l.Invalidate();
      }

      if(doc.ActiveLayer != l)
        doc.ActiveLayer = l;
    }


    // Luo doc.Blocks-kokoelmaan nimi, joka ei kollisoi.
    public static string UniqueBlockName(vdDocument doc, string prefix) {
      // The name is the prefix, then at most the last 8 chars of TickCount, then a counter raised
      // from 0 until no block has that name. For example, prefix "B" with tick 123456789 tries
      // "B234567890" first.
      string name = String.IsNullOrWhiteSpace(prefix) ? "" : prefix;
      string tick = System.Environment.TickCount.ToString();
      if(tick.Length > 8)
        tick = tick.Substring(tick.Length - 8);
      name += tick;
      string bname;
      for(int i = 0; ; i++) {
        bname = name + i.ToString();
        if(doc.Blocks.FindName(bname) == null) break;
      }
      return bname;
    }


    /* Undo */

    public static int UndoBegin(vdDocument doc) {
      // The redo stack length is captured before the undo group opens, so UndoEnd can drop any
      // redo entries added after this point.
      int redolen = doc.UndoHistory.RedoStackLength;
      doc.CommandAction.Undo("BEGIN");
      return redolen;
    }

    public static void UndoEnd(vdDocument doc, bool cancel, int redolen) {
      // The latest undo entry is read before the group is closed. On cancel, the group is undone
      // unless that entry was a Group property set to true, and then redo entries are popped back
      // to the length UndoBegin recorded, so the cancelled work cannot be redone.
      PropertyValue latest = doc.UndoHistory.LatestUndoHistoryValue;
      bool group = latest != null && latest.PropertyName == "Group" && (bool) latest.Value;
      doc.CommandAction.Undo("END");
      if(cancel) {
        if(!group)
          doc.UndoHistory.Undo();
        while(doc.UndoHistory.RedoStackLength > redolen)
          doc.UndoHistory.RedoStackCollection.Pop();
      }
    }


    /* UCS */

    public static void BeginWCS(MasterForm master) {
      // Switches to world coordinates only while the view UCS is active; UpdateUCS restores the
      // mode chosen by the UCSView flag.
      if(master.UCSView)
        master.Document.UCS("WORLD");
    }

    public static void UpdateUCS(MasterForm master) {
      master.Document.UCS(master.UCSView ? "VIEW" : "WORLD");
    }


  }
}
