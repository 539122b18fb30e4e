/*
 * Builds a catalogue of label element groups and the items inside them, then offers lookups,
 * layout saving and caption translation over that catalogue. The constructor adds one ElementItems
 * group per category and fills it with ElementItem entries. Most entries are switched on by a flag
 * equal to 1 in ini\label.ini under the program folder, and some are further limited by
 * Pub.CurrentlyLanguageId. IndexOfName, IndexOf and IndexOfItems scan the groups in the order the
 * constructor added them and return the first match or null. SaveToFile and LoadFormFile
 * round-trip each group's Type, Row, Index, X and Y as comma-separated lines, and LoadLanguage
 * overwrites captions from the current language file; all of them act only on groups the
 * constructor created.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms; 
using System.IO;
namespace VELLAVO.Class
{
    /// <summary>
    /// The class is itself the list of groups. Each ElementItems is indexed by position and holds
    /// ElementItem entries that carry an Id, which is how the lookup methods below descend two
    /// levels.
    /// </summary>
    public class Element:List<ElementItems>
    {
        /// <summary>
        /// Backing store for hide. Because it is static, a single flag is shared by every Element
        /// instance and is reached through the class rather than through an object.
        /// </summary>
        static bool hidden;
        /// <summary>
        /// Only the constructor calls this helper. It creates a group, tags it with a label
        /// version, appends it to this list and returns it so the caller can add items to it.
        /// Groups built without the last argument get lvM3Label, while the six old-label groups at
        /// the end pass lvOLDLabel. The append happens before any ini flag is checked, so a
        /// category still appears, and SaveToFile still writes it, even when none of its items are
        /// enabled.
        /// </summary>
        private ElementItems Add(ElementLabelType mode, string cap, int row, int idx, LabelVersion lversion = LabelVersion.lvM3Label)
        {
            ElementItems items = new ElementItems(mode, cap, row, idx);
            items.LVersion = lversion;
            base.Add(items);
            return items;
        }
        /// <summary>
        /// Each Element instance has its own PropertyPeriodBars. Its IndexOf result for a category
        /// is passed as the Visibles list of every item in that category.
        /// </summary>
        PropertyPeriodBars  ppbar1=new PropertyPeriodBars();

        /// <summary>
        /// The constructor fixes which groups exist and the order of groups and items, and every
        /// lookup returns the first match in that order. The groups come in this order: Barcode,
        /// Weight, Price, Date, Time, Number, Text, Other text, Image, Nutrition (language ids 1
        /// and 2 only), TextCode, hardware info, the ESL group, then the six old-label groups. Each
        /// category opens its own inifiles object, but all of them point at the same label.ini.
        /// </summary>
        public Element()
        {
            ElementItems items;
            ElementItem item;
           
            // Application.StartupPath ties the path to the executable's folder rather than to the
            // current directory, so the file has to sit in an ini subfolder beside the program.
            inifiles barcodeini = new inifiles(Application.StartupPath + "\\ini\\label.ini");
             //Barcode
            items = Add(ElementLabelType.eltBarcode, "Code", 4, 0); 
            // Id 1000 is added without any flag check and with an empty caption and sample text,
            // so the Barcode group always holds at least this one item. Its last argument is
            // false, where the flag-gated barcode items pass true.
            item = items.Add(1000, 0, 0, "", "", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, false);
            // An item is added only when its key parses to exactly 1; 0 or any other integer
            // leaves it out. Convert.ToInt32 throws FormatException on text that is not an
            // integer, which stops the constructor, so every key read here must hold a number. The
            // same pattern repeats for every flag below.
            int i=Convert.ToInt32(barcodeini.IniReadValue("Barcode","Barcode0",""));
            if (i == 1)
            {
                // In the Barcode group the third argument tracks the last digits of the id, for
                // example 1010 with 10 and 1009 with 9. IndexOf stops at the first matching id, so
                // an id that is reused later in the catalogue can only be reached when the earlier
                // item was not added.
                item = items.Add(1001, 1, 1, "Barcode(1)", "2010011000900000", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 48, 50, LabelDataOption.ldoNULL, true);

            }
            i = Convert.ToInt32(barcodeini.IniReadValue("Barcode", "Barcode1", ""));
            if (i == 1)
            {
                    item = items.Add(1002, 1, 2, "Barcode(2)", "2010011000900000", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 48, 50, LabelDataOption.ldoNULL, true);
            }
            // Barcode2 is read only when Pub.CurrentlyLanguageId is 0. For any other language the
            // key is never parsed, so its value cannot raise an exception there.
            if (Pub.CurrentlyLanguageId == 0)
            {
               
                    i = Convert.ToInt32(barcodeini.IniReadValue("Barcode", "Barcode2", ""));
                    if (i == 1)
                    {
                        item = items.Add(1003, 1, 3, "PCode", "AS11332652", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
                    }
                
            }
            i = Convert.ToInt32(barcodeini.IniReadValue("Barcode", "Barcode3", ""));
            if (i == 1)
            {
                item = items.Add(1004, 1, 4, "LFCode", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 48, 50, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(barcodeini.IniReadValue("Barcode", "Barcode4", ""));
            if (i == 1)
            {
                item = items.Add(1005, 1, 5, "Code", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 48, 50, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(barcodeini.IniReadValue("Barcode", "Barcode5", ""));
            if (i == 1)
            {
                // Keys and ids do not run in the same order. Barcode5 adds 1010 and Barcode6 adds
                // 1009, so the order of items in the group follows the code, not the id.
                item = items.Add(1010, 1, 10, "SaleMessage", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(barcodeini.IniReadValue("Barcode", "Barcode6", ""));
            if (i == 1)
            {
                item = items.Add(1009, 1, 9, "Ingredients", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(barcodeini.IniReadValue("Barcode", "Barcode7", ""));
            if (i == 1)
            {
                item = items.Add(1013, 1, 13, "NOTE3", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(barcodeini.IniReadValue("Barcode", "Barcode8", ""));
            if (i == 1)
            {
                item = items.Add(1014, 1, 14, "NOTE4", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(barcodeini.IniReadValue("Barcode", "Barcode9", ""));
            if (i == 1)
            {
                item = items.Add(1015, 1, 15, "Message1", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(barcodeini.IniReadValue("Barcode", "Barcode10", ""));
            if (i == 1)
            {
                item = items.Add(1016, 1, 16, "Message2", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
            }

            // Advertisement is the only Barcode item removed by language. It is read for every
            // language id except 4.
            if (Pub.CurrentlyLanguageId != 4)
            {
                i = Convert.ToInt32(barcodeini.IniReadValue("Barcode", "Barcode11", ""));
                if (i == 1)
                {
                    item = items.Add(1017, 1, 17, "Advertisement", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 233, 50, LabelDataOption.ldoNULL, true);
                }
            }

            //Weight

            items = Add(ElementLabelType.eltWeight, "Weight", 4, 0);
           
             // Weight items 2001 to 2005 are all gated by Weight0 to Weight4, so this group can
             // end up empty while still present in the list.
             inifiles weightini = new inifiles(Application.StartupPath + "\\ini\\label.ini");
             i = Convert.ToInt32(weightini.IniReadValue("Weight", "Weight0", ""));
             if (i == 1)
             {
                 item = items.Add(2001, 2, 1, "Weight", "999999.999kg", 0, ppbar1.IndexOf(ElementLabelType.eltWeight), true, 50, 30, LabelDataOption.ldoNULL, true);
             }
             i = Convert.ToInt32(weightini.IniReadValue("Weight", "Weight1", ""));
             if (i == 1)
             {
                 item = items.Add(2002, 2, 2, "Tare", "999999999.999kg", 0, ppbar1.IndexOf(ElementLabelType.eltWeight), true, 50, 30, LabelDataOption.ldoNULL, true);
             }
             i = Convert.ToInt32(weightini.IniReadValue("Weight", "Weight2", ""));
             if (i == 1)
             {
                 item = items.Add(2003, 2, 3, "Ice content", "999999999.999kg", 0, ppbar1.IndexOf(ElementLabelType.eltWeight), true, 50, 30, LabelDataOption.ldoNULL, true);
             }
             i = Convert.ToInt32(weightini.IniReadValue("Weight", "Weight3", ""));
             if (i == 1)
             {
                 item = items.Add(2004, 2, 4, "Ice content Net weight", "999999999.999kg", 0, ppbar1.IndexOf(ElementLabelType.eltWeight), true, 50, 30, LabelDataOption.ldoNULL, true);
             }
             i = Convert.ToInt32(weightini.IniReadValue("Weight", "Weight4", ""));
             if (i == 1)
             {
                 item = items.Add(2005, 2, 5, "Gross Weight", "999999999.999kg", 0, ppbar1.IndexOf(ElementLabelType.eltWeight), true, 50, 30, LabelDataOption.ldoNULL, true);
             }

            // InitProperty runs once, after the group's last Add. Weight and Price pass true with
            // both format options NULL, Date passes false with DateFormatOption.YYYYMMDD, and Time
            // passes false with TimeFormatOption.hhmmss. Barcode, Number, Text and the later
            // groups never call it.
            items.InitProperty(true,TimeFormatOption.NULL,DateFormatOption.NULL);
          

            //Price

            items = Add(ElementLabelType.eltPrice, "Price", 4, 0);
       
            // Price mixes gated and fixed items. Items 3001 to 3004, 3009 and 3010 depend on
            // flags, while 3005 to 3008 are added without reading label.ini.
            inifiles priceini = new inifiles(Application.StartupPath + "\\ini\\label.ini");
            i = Convert.ToInt32(priceini.IniReadValue("Price", "Price0", ""));
            if (i == 1)
            {
                item = items.Add(3001, 3, 1, "Price", "999999.99/kg", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(priceini.IniReadValue("Price", "Price1", ""));
            if (i == 1)
            {
                item = items.Add(3002, 3, 2, "Total price", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(priceini.IniReadValue("Price", "Price2", ""));
            if (i == 1)
            {
                item = items.Add(3003, 3, 3, "Non-discout price", "999999999.99/kg", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(priceini.IniReadValue("Price", "Price3", ""));
            if (i == 1)
            {
                item = items.Add(3004, 3, 4, "Total non-discout price", "999999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // The three tax items have no ini key at all, so language id 4 is the only thing that
            // removes them.
            if (Pub.CurrentlyLanguageId != 4)
            {
                item = items.Add(3005, 3, 5, "Pre Tax Total price", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
                item = items.Add(3006, 3, 6, "Should Pay Tax", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
                item = items.Add(3007, 3, 7, "Tax Rate", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // Item 3008 is added for every language and whatever label.ini holds, so the Price
            // group is never empty.
            item = items.Add(3008, 3, 8, "Packing price", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            // Member price and Member total exist only for language ids 0 and 1, and Price4 and
            // Price5 are read only in that case.
            if (Pub.CurrentlyLanguageId == 0 || Pub.CurrentlyLanguageId == 1)
            {
                i = Convert.ToInt32(priceini.IniReadValue("Price", "Price4", ""));
                if (i == 1)
                {
                    item = items.Add(3009, 3, 9, "Member price", "999999.99/kg", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
                i = Convert.ToInt32(priceini.IniReadValue("Price", "Price5", ""));
                if (i == 1)
                {
                    item = items.Add(3010, 3, 10, "Member total", "999999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
                
            }
            items.InitProperty(true, TimeFormatOption.NULL, DateFormatOption.NULL);
           
             

            //Date

            items = Add(ElementLabelType.eltDate, "Date", 5, 0);
            // Date keys are read in the order Date0, Date5, Date2, Date3, Date4, Date1, and items
            // are appended in that same order. With all flags at 1 the group holds 4001, 4006,
            // 4003, 4004, 4005, 4002, so Current date sits second even though its id is the
            // highest.
            inifiles dateini = new inifiles(Application.StartupPath + "\\ini\\label.ini");
            i = Convert.ToInt32(dateini.IniReadValue("Date", "Date0", ""));
            if (i == 1)
            {
                item = items.Add(4001, 4, 1, "Produce date", "YYYY-MM-DD", 0, ppbar1.IndexOf(ElementLabelType.eltDate), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(dateini.IniReadValue("Date", "Date5", ""));
            if (i == 1)
            {
                item = items.Add(4006, 4, 6, "Current date", "YYYY-MM-DD", 0, ppbar1.IndexOf(ElementLabelType.eltDate), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(dateini.IniReadValue("Date", "Date2", ""));
            if (i == 1)
            {
                item = items.Add(4003, 4, 3, "Package date", "YYYY-MM-DD", 0, ppbar1.IndexOf(ElementLabelType.eltDate), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(dateini.IniReadValue("Date", "Date3", ""));
            if (i == 1)
            {
                item = items.Add(4004, 4, 4, "Antistaling agent date", "YYYY-MM-DD", 0, ppbar1.IndexOf(ElementLabelType.eltDate), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(dateini.IniReadValue("Date", "Date4", ""));
            if (i == 1)
            {
                item = items.Add(4005, 4, 5, "Term of validity)", "YYYY-MM-DD", 0, ppbar1.IndexOf(ElementLabelType.eltDate), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(dateini.IniReadValue("Date", "Date1", ""));
            if (i == 1)
            {
                item = items.Add(4002, 4, 2, "Sale date", "YYYY-MM-DD", 0, ppbar1.IndexOf(ElementLabelType.eltDate), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // Only the Date group passes a date format here, matching the YYYY-MM-DD sample text
            // of its items.
            items.InitProperty(false, TimeFormatOption.NULL, DateFormatOption.YYYYMMDD);
           


            //Time

            items = Add(ElementLabelType.eltTime, "Time", 5, 0);
            // Time mirrors the Date block. Keys Time0, Time5, Time2, Time3, Time4, Time1 give
            // items 5001, 5006, 5003, 5004, 5005, 5002 in that order, and each id is the matching
            // date id plus 1000.
            inifiles timeini = new inifiles(Application.StartupPath + "\\ini\\label.ini");
            i = Convert.ToInt32(timeini.IniReadValue("Time", "Time0", ""));
            if (i == 1)
            {
                item = items.Add(5001, 5, 1, "Produce time", "hh: mm: ss", 0, ppbar1.IndexOf(ElementLabelType.eltTime), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(timeini.IniReadValue("Time", "Time5", ""));
            if (i == 1)
            {
                item = items.Add(5006, 5, 6, "Current time", "hh: mm: ss", 0, ppbar1.IndexOf(ElementLabelType.eltTime), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(timeini.IniReadValue("Time", "Time2", ""));
            if (i == 1)
            {
                item = items.Add(5003, 5, 3, "Package time", "hh: mm: ss", 0, ppbar1.IndexOf(ElementLabelType.eltTime), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(timeini.IniReadValue("Time", "Time3", ""));
            if (i == 1)
            {
                item = items.Add(5004, 5, 4, "Antistaling agent time", "hh: mm: ss", 0, ppbar1.IndexOf(ElementLabelType.eltTime), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(timeini.IniReadValue("Time", "Time4", ""));
            if (i == 1)
            {
                item = items.Add(5005, 5, 5, "Quality time", "hh: mm : ss", 0, ppbar1.IndexOf(ElementLabelType.eltTime), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(timeini.IniReadValue("Time", "Time1", ""));
            if (i == 1)
            {
                item = items.Add(5002, 5, 2, "Sale time", "hh: mm: ss", 0, ppbar1.IndexOf(ElementLabelType.eltTime), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // Only the Time group passes a time format, hhmmss, in line with the hh: mm: ss sample
            // text of its items.
            items.InitProperty(false, TimeFormatOption.hhmmss, DateFormatOption.NULL);
           

            //Number
            items = Add(ElementLabelType.eltNumber, "Number", 5, 0);
            // Ids 6001 to 6006 follow keys Number0 to Number5 one to one, and this group has no
            // InitProperty call.
            inifiles numberini = new inifiles(Application.StartupPath + "\\ini\\label.ini");
            i = Convert.ToInt32(numberini.IniReadValue("Number", "Number0", ""));
            if (i == 1)
            {
                item = items.Add(6001, 6, 1, "Antistaling agent day", "5/Day", 0, ppbar1.IndexOf(ElementLabelType.eltNumber), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(numberini.IniReadValue("Number", "Number1", ""));
            if (i == 1)
            {
                item = items.Add(6002, 6, 2, "Quality day", "5/Day", 0, ppbar1.IndexOf(ElementLabelType.eltNumber), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(numberini.IniReadValue("Number", "Number2", ""));
            if (i == 1)
            {
                item = items.Add(6003, 6, 3, "Label No.", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltNumber), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // Number3 is read only for language id 0, while Number4 and Number5 are read for every
            // id except 4. So language id 0 can hold all six items and id 4 at most three.
            if (Pub.CurrentlyLanguageId == 0)
            {
                i = Convert.ToInt32(numberini.IniReadValue("Number", "Number3", ""));
                if (i == 1)
                {
                                    item = items.Add(6004, 6, 4, "Online sell status", "1", 0, ppbar1.IndexOf(ElementLabelType.eltNumber), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
            }
            if (Pub.CurrentlyLanguageId != 4)
            {
                i = Convert.ToInt32(numberini.IniReadValue("Number", "Number4", ""));
                if (i == 1)
                {
                    item = items.Add(6005, 6, 5, "Department", "12", 0, ppbar1.IndexOf(ElementLabelType.eltNumber), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
                i = Convert.ToInt32(numberini.IniReadValue("Number", "Number5", ""));
                if (i == 1)
                {
                    item = items.Add(6006, 6, 6, "Divide Group Number", "123", 0, ppbar1.IndexOf(ElementLabelType.eltNumber), true, 50, 30, LabelDataOption.ldoNULL, true);
                }

            }
          
            //Text
            items = Add(ElementLabelType.eltText, "Text", 6, 0);
            // In the Text group the third argument no longer follows the id. Item 7039 pairs with
            // 42 and 7043 with 46, and 7006 and 7007 reuse 4 and 5 from 7004 and 7005 under
            // different ids.
            inifiles textini = new inifiles(Application.StartupPath + "\\ini\\label.ini");
            i = Convert.ToInt32(textini.IniReadValue("Text", "Text0", ""));
            if (i == 1)
            {
                 item = items.Add(7001, 7, 1, "Name(1)", "PLU Name1", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(textini.IniReadValue("Text", "Text1", ""));
            if (i == 1)
            {
                 item = items.Add(7002, 7, 2, "Name(2)", "PLU Name2", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(textini.IniReadValue("Text", "Text2", ""));
            if (i == 1)
            {
                 item = items.Add(7003, 7, 3, "Name(3)", "PLU Name3", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(textini.IniReadValue("Text", "Text3", ""));
            if (i == 1)
            {
                 item = items.Add(7004, 7, 4, "Sale message", "Note1", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(textini.IniReadValue("Text", "Text4", ""));
            if (i == 1)
            {
                 item = items.Add(7005, 7, 5, "Material message", "Note2", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(textini.IniReadValue("Text", "Text5", ""));
            if (i == 1)
            {
                 // Text5 and Text6 map to ids 7039 and 7043, not to 7006 and 7007. Those two
                 // belong to Text7 and Text8 further down.
                 item = items.Add(7039, 7, 42, "Nutrition information", "Note3", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(textini.IniReadValue("Text", "Text6", ""));
            if (i == 1)
            {
                 item = items.Add(7043, 7, 46, "NOTE4", "Note4", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // Under language id 0, Text7 and Text8 add a second pair of items captioned Sale
            // message and Material message (ids 7006 and 7007) next to 7004 and 7005. LoadLanguage
            // looks captions up by id, so each member of a pair can still get its own text.
            if (Pub.CurrentlyLanguageId == 0)
            {
                i = Convert.ToInt32(textini.IniReadValue("Text", "Text7", ""));
                if (i == 1)
                {
                     item = items.Add(7006, 7, 4, "Sale message", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
                i = Convert.ToInt32(textini.IniReadValue("Text", "Text8", ""));
                if (i == 1)
                {
                     item = items.Add(7007, 7, 5, "Material message", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                }

            }
            // Advertisement text (7032) is offered only for language ids 0, 1 and 2. This is a
            // narrower set than for the Advertisement barcode, which only id 4 excludes.
            if (Pub.CurrentlyLanguageId == 0 || Pub.CurrentlyLanguageId == 1 || Pub.CurrentlyLanguageId == 2)
            {
                i = Convert.ToInt32(textini.IniReadValue("Text", "Text9", ""));
                if (i == 1)
                {
                    item = items.Add(7032, 7, 39, "Advertisement", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
            }
            i = Convert.ToInt32(textini.IniReadValue("Text", "Text10", ""));
            if (i == 1)
            {
                item = items.Add(7022, 7, 22, "Head message", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(textini.IniReadValue("Text", "Text11", ""));
            if (i == 1)
            {
                item = items.Add(7023, 7, 23, "Tail message", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            if (Pub.CurrentlyLanguageId == 0)
            {
                i = Convert.ToInt32(textini.IniReadValue("Text", "Text12", ""));
                if (i == 1)
                {
                    item = items.Add(7024, 7, 24, "Country of origin", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
                i = Convert.ToInt32(textini.IniReadValue("Text", "Text13", ""));
                if (i == 1)
                {
                    item = items.Add(7041, 7, 44, "Message 1", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
                i = Convert.ToInt32(textini.IniReadValue("Text", "Text14", ""));
                if (i == 1)
                {
                    item = items.Add(7042, 7, 45, "Message 2", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
                // Departmentname (7044) is added for language id 0 with no flag, so under that
                // language the Text group is never empty.
                item = items.Add(7044, 7, 47, "Departmentname", "Name", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            // Clerk (7046) is the only Text item limited to language id 1.
            if (Pub.CurrentlyLanguageId == 1)
            {
                i = Convert.ToInt32(textini.IniReadValue("Text", "Text15", ""));
                if (i == 1)
                {
                    item = items.Add(7046, 7, 40, "Clerk", "admin", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
                }

            }
            
           
           
            // Other text is a separate group whose items pass a data option other than ldoNULL.
            // Item 7031 passes ldoText and is always present.
            items = Add(ElementLabelType.eltMltOther, "Other text", 6, 0);
            item = items.Add(7031, 7, 255, "Text", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltMltOther), true, 50, 30, LabelDataOption.ldoText, true);
            if (Pub.CurrentlyLanguageId == 0)
            {
                // The Table item sits in the Other text group, but it passes
                // ppbar1.IndexOf(ElementLabelType.eltTable) and ldoTable. It also passes 320 and
                // 200 where the neighbouring items pass 50 and 30.
                item = items.Add(7045, 7, 256, "Table", "", 0, ppbar1.IndexOf(ElementLabelType.eltTable), true, 320, 200, LabelDataOption.ldoTable, true);
            }

            // The Image group always holds backImage (8001). Its second argument is 241, a value
            // shared by the two ESL image items added later.
            items = Add(ElementLabelType.eltImage, "Image", 6, 0);
            item = items.Add(8001, 241, 1, "backImage", "backImage", 0, ppbar1.IndexOf(ElementLabelType.eltImage), true, 150, 50, LabelDataOption.ldoImage, true);

            // The Nutrition group itself is created only for language ids 1 and 2. For any other
            // language, IndexOfName finds no such group, and LoadFormFile skips a saved line for
            // it.
            if (Pub.CurrentlyLanguageId == 1 || Pub.CurrentlyLanguageId == 2)
            {
                items = Add(ElementLabelType.eltNutrition, "Nutrition", 7, 0);
                inifiles nutritionini = new inifiles(Application.StartupPath + "\\ini\\label.ini");
                i = Convert.ToInt32(nutritionini.IniReadValue("Nutrition", "Nutrition0", ""));
                if (i == 1)
                {
                    item = items.Add(9001, 10, 1, "Nutritional", "ABC", 0, ppbar1.IndexOf(ElementLabelType.eltNutrition), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
             }

            // In the TextCode group, ids 9101, 9102, 9106, 9107 and 9103 keep their last digit
            // equal to the third argument. 9103 is the only one gated by language (id 0).
            items = Add(ElementLabelType.eltTextCode, "TextCode", 6, 0);
            inifiles textcodeini = new inifiles(Application.StartupPath + "\\ini\\label.ini");
            i = Convert.ToInt32(textcodeini.IniReadValue("TextCode", "TextCode0", ""));
            if (i == 1)
            {
                item = items.Add(9101, 9, 1, "LFCode", "10010000", 0, ppbar1.IndexOf(ElementLabelType.eltTextCode), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(textcodeini.IniReadValue("TextCode", "TextCode1", ""));
            if (i == 1)
            {
                item = items.Add(9102, 9, 2, "Code", "10010010", 0, ppbar1.IndexOf(ElementLabelType.eltTextCode), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(textcodeini.IniReadValue("TextCode", "TextCode2", ""));
            if (i == 1)
            {
                item = items.Add(9106, 9, 6, "BarCode1", "1001000000000", 0, ppbar1.IndexOf(ElementLabelType.eltTextCode), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(textcodeini.IniReadValue("TextCode", "TextCode3", ""));
            if (i == 1)
            {
                item = items.Add(9107, 9, 7, "BarCode2", "1001000000000", 0, ppbar1.IndexOf(ElementLabelType.eltTextCode), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            if (Pub.CurrentlyLanguageId == 0)
            {
                i = Convert.ToInt32(textcodeini.IniReadValue("TextCode", "TextCode4", ""));
                if (i == 1)
                {
                    item = items.Add(9103, 9, 3, "PCode", "100100", 0, ppbar1.IndexOf(ElementLabelType.eltTextCode), true, 50, 30, LabelDataOption.ldoNULL, true);
                }
            }
            // The section name hardware info contains a space, and its keys are that name followed
            // by a digit, such as hardware info0. The group caption passed to Add is the same
            // text.
            items = Add(ElementLabelType.eltHardwareInfo, "hardware info", 6, 0);
            inifiles hardwareini = new inifiles(Application.StartupPath + "\\ini\\label.ini");
            i = Convert.ToInt32(hardwareini.IniReadValue("hardware info", "hardware info0", ""));
            if (i == 1)
            {
                item = items.Add(9201, 11, 1, "以太网ip", "192.168.001.001", 0, ppbar1.IndexOf(ElementLabelType.eltHardwareInfo), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(hardwareini.IniReadValue("hardware info", "hardware info1", ""));
            if (i == 1)
            {
                item = items.Add(9203, 11, 3, "机器号", "1234567891234", 0, ppbar1.IndexOf(ElementLabelType.eltHardwareInfo), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(hardwareini.IniReadValue("hardware info", "hardware info2", ""));
            if (i == 1)
            {
                item = items.Add(9204, 11, 4, "店内机器号", "123", 0, ppbar1.IndexOf(ElementLabelType.eltHardwareInfo), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            i = Convert.ToInt32(hardwareini.IniReadValue("hardware info", "hardware info3", ""));
            if (i == 1)
            {
                item = items.Add(9206, 11, 6, "当前标签号", "12", 0, ppbar1.IndexOf(ElementLabelType.eltHardwareInfo), true, 50, 30, LabelDataOption.ldoNULL, true);
            }
            
                // Item 9209 is added without reading label.ini and for every language, so the
                // hardware info group is never empty.
                item = items.Add(9209, 11, 9, "zoneMachineNumber", "a12", 0, ppbar1.IndexOf(ElementLabelType.eltHardwareInfo), true, 50, 30, LabelDataOption.ldoNULL, true);
          

            // Item 9210 is added for language id 0 with no flag check.
            if (Pub.CurrentlyLanguageId == 0)
            {
                item = items.Add(9210, 11, 10, "以太网IP末尾", "123", 0, ppbar1.IndexOf(ElementLabelType.eltHardwareInfo), true, 50, 30, LabelDataOption.ldoNULL, true);
            }

            // The ESL group reads section ESL with keys ESL0 to ESL16. The key digit matches
            // neither the id nor the item's position, because ESL14 is read third. With every flag
            // at 1 the order starts 9301, 1001, 9302, 9303.
            items = Add(ElementLabelType.eltESL, "电子价签", 6, 0);
            inifiles eslini = new inifiles(Application.StartupPath + "\\ini\\label.ini");
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL0", ""));
            // Items in this group pass ppbar1.IndexOf for the text, barcode, price or image
            // category rather than for the ESL category. Each one therefore gets the Visibles list
            // of the category it names.
            if (i == 1)
                item = items.Add(9301, 12, 1, "单品名称", "Quanotra ESL ", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL1", ""));
            // Id 1001 here, and 1003 at ESL11, also exist in the Barcode group. When Barcode0
            // added 1001 there, IndexOf(1001) returns that Barcode item and IndexOfItems returns
            // the Barcode group. This ESL copy is found only when the Barcode one was not added.
            if (i == 1)
                item = items.Add(1001, 1, 1, "商品条码", "2010011000900000", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL14", ""));
            if (i == 1)
                item = items.Add(9302, 12, 14, "当前价", "555.55", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL2", ""));
            if (i == 1)
                item = items.Add(9303, 12, 3, "促销价", "666.66", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL3", ""));
            if (i == 1)
                item = items.Add(9304, 12, 4, "零售价", "999.99", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL4", ""));
            if (i == 1)
                item = items.Add(9305, 12, 5, "会员价", "888.88", 0, ppbar1.IndexOf(ElementLabelType.eltPrice), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL5", ""));
            if (i == 1)
                item = items.Add(9306, 12, 6, "规格", "BWR", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL6", ""));
            if (i == 1)
                item = items.Add(9307, 12, 7, "货号", "0592  ", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL7", ""));
            if (i == 1)
                item = items.Add(9308, 12, 8, "单位", "PCS", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL8", ""));
            if (i == 1)
                item = items.Add(9309, 12, 9, "库位", "A0016F", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL9", ""));
            if (i == 1)
                item = items.Add(9310, 12, 10, "产地", "XM", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL10", ""));
            if (i == 1)
                item = items.Add(9311, 12, 11, "等级", "N/A", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL11", ""));
            if (i == 1)
                item = items.Add(1003, 1, 3, "二维码", "www.Quanotra.com", 0, ppbar1.IndexOf(ElementLabelType.eltBarcode), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL12", ""));
            if(i==1)
                 item = items.Add(9313, 12, 13, "活动有效期", "01/01-12/31", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL13", ""));
            if(i==1)
            item = items.Add(9314, 12, 2, "商品条码(文本)", "8605925710085", 0, ppbar1.IndexOf(ElementLabelType.eltText), true, 50, 30, LabelDataOption.ldoNULL, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL15", ""));
            // ESL15 and ESL16 add image items 8009 and 8010 with ldoImage and second argument 241,
            // the same value backImage uses in the Image group.
            if (i == 1)
                item = items.Add(8009, 241, 6, "单品图片", "PluImage", 0, ppbar1.IndexOf(ElementLabelType.eltImage), true, 50, 30, LabelDataOption.ldoImage, true);
            i = Convert.ToInt32(eslini.IniReadValue("ESL", "ESL16", ""));
            if (i == 1)
                item = items.Add(8010, 241, 7, "视频区域", "Video", 0, ppbar1.IndexOf(ElementLabelType.eltImage), true, 50, 30, LabelDataOption.ldoImage, true);

            /////Old label

            items = Add(ElementLabelType.eltOLDLabel1, "Code", 8, 0, LabelVersion.lvOLDLabel);
            // The old-label groups are fixed: none of their items reads label.ini or checks the
            // language. Their third argument is always 0 and the second varies per item. Item
            // 90000 mirrors 1000, with an empty caption and a false last argument. Like 90001, it
            // passes false as its eighth argument, where every other old-label item passes true.
            item = items.Add(90000, 0, 0, "", "", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), false, 233, 50, LabelDataOption.ldoNULL, false);
            item = items.Add(90001, 1, 0, "Barcode", "20365821000023532", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), false, 233, 50, LabelDataOption.ldoNULL, true);
            item = items.Add(90002, 10, 0, "LFCode", "123456", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90003, 15, 0, "Number", "1234567890", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90004, 16, 0, "Ascend", "Code:123456", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90005, 17, 0, "Salenub", "1", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90006, 27, 0, "Clerknum", "No.1", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel1), true, 50, 30, LabelDataOption.ldoNULL, true);

            // The old-label groups use consecutive row values 8 to 13 in their Add calls, after
            // the values 4 to 7 used by the newer groups.
            items = Add(ElementLabelType.eltOLDLabel2, "Name", 9, 0, LabelVersion.lvOLDLabel);
            item = items.Add(90007, 2, 0, "Name", "Apple", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel2), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90008, 8, 0, "Message1", "ABC", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel2), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90009, 9, 0, "Message2", "ABC", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel2), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90010, 11, 0, "Head", "Head", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel2), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90011, 12, 0, "Bottom", "Bottom", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel2), true, 50, 30, LabelDataOption.ldoNULL, true);
            // In the old-label set, Other text lives in the Name group with ldoText instead of in
            // a group of its own.
            item = items.Add(90031, 240, 0, "Other text", "Text", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel2), true, 50, 30, LabelDataOption.ldoText, true);


            items = Add(ElementLabelType.eltOLDLabel3, "Price", 10, 0, LabelVersion.lvOLDLabel);
            item = items.Add(90012, 3, 0, "Unit Price", "99.99", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel3), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90013, 5, 0, "Price", "99.99", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel3), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90014, 14, 0, "UnitPriceRebate", "99.99", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel3), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90015, 13, 0, "Rebate", "10", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel3), true, 50, 30, LabelDataOption.ldoNULL, true);

            items = Add(ElementLabelType.eltOLDLabel4, "Weight", 11, 0, LabelVersion.lvOLDLabel);
            item = items.Add(90016, 4, 0, "Weight", "1.000Kg", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel4), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90017, 19, 0, "Tare", "1.000Kg", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel4), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90018, 20, 0, "Gross", "1.000Kg", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel4), true, 50, 30, LabelDataOption.ldoNULL, true);
            // Apart from 90000, 90019 and 90029 are the only old-label items with false as the
            // last argument.
            item = items.Add(90019, 21, 0, "Infortep", "1.000Kg", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel4), true, 50, 30, LabelDataOption.ldoNULL, false);
            item = items.Add(90020, 22, 0, "IceWeight", "1.000Kg", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel4), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90021, 28, 0, "NetWeight", "1.000Kg", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel4), true, 50, 30, LabelDataOption.ldoNULL, true);

            items = Add(ElementLabelType.eltOLDLabel5, "Date", 12, 0, LabelVersion.lvOLDLabel);
            item = items.Add(90022, 6, 0, "Valid Date", "2012-01-01", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90023, 7, 0, "Package Date", "2012-01-01", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90024, 18, 0, "Date", "2012-01-01", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90025, 29, 0, "ProductionDate", "2012-01-01", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90026, 23, 0, "AvaTime", "00:00", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90027, 24, 0, "PackTime", "00:00", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90028, 25, 0, "Shelflife", "5/Day", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, true);
            item = items.Add(90029, 26, 0, "fabricateDate", "5/Day", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel5), true, 50, 30, LabelDataOption.ldoNULL, false);


            items = Add(ElementLabelType.eltOLDLabel6, "Image", 13, 0, LabelVersion.lvOLDLabel);
            // Item 90030 passes an empty sample string together with ldoImage.
            item = items.Add(90030,30, 0, "traceImage", "", 0, ppbar1.IndexOf(ElementLabelType.eltOLDLabel6), true, 50, 30, LabelDataOption.ldoImage, true);

        }

        /// <summary>
        /// Static property over the shared hidden flag, read and set through the class name.
        /// </summary>
        public static bool hide { get => hidden; set => hidden = value; }

        /// <summary>
        /// Finds a group by the string form of its Type, which is the same text SaveToFile writes
        /// as the first field, so a saved line maps back to its group. The parameter is that text,
        /// not a numeric id. The scan is linear in group order and returns the first group whose
        /// Type text equals it exactly, including case.
        /// </summary>
        public ElementItems IndexOfName(string id)
        {
            for (int i = 0; i < Count;i++)
            {
                if (this[i].Type.ToString() == id)
                {
                    return this[i];
                }
            }

            // Null means no group has that Type text, for example a category the constructor
            // skipped under the current language. LoadFormFile relies on this to skip such lines.
            return null;
        }

        /// <summary>
        /// Searches every item of every group, with groups in construction order and items in
        /// insertion order, and returns the first ElementItem whose Id equals id. There is no
        /// index, so the cost grows with the total number of items.
        /// </summary>
        public ElementItem  IndexOf(int id)
        {
            for (int i = 0; i < Count; i++)
            {
                for(int j=0;j<this[i].Count;j++)
                  if (this[i][j].Id == id)
                  {
                        return this[i][j];
                  }
            }

            // Null whenever no group holds that Id, which happens when an ini flag or a language
            // check kept the item out.
            return null;
        }
        /// <summary>
        /// Uses the same two-level scan as IndexOf but returns the group that contains the first
        /// matching item. Because the search order is identical, IndexOfItems(id) is the group of
        /// IndexOf(id). For example, 1001 resolves to the Barcode group whenever Barcode0 enabled
        /// it, and to the ESL group only otherwise.
        /// </summary>
        public ElementItems  IndexOfItems(int id)
        {
            for (int i = 0; i < Count; i++)
            {
                for (int j = 0; j < this[i].Count; j++)
                    if (this[i][j].Id == id)
                    {
                        return this[i];
                    }
            }

            // Null when no item carries that Id.
            return null;
        }
        /// <summary>
        /// Writes one line per group, in list order, holding Type text, Row, Index, X and Y
        /// separated by commas, which is the layout LoadFormFile parses. Only group placement is
        /// written; items are not.
        /// </summary>
        public void SaveToFile(string filename)
        {
            // FileMode.Create replaces any existing file of that name, and FileShare.None blocks
            // other opens until the stream is closed.
            FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
            // LoadFormFile reads with the same Encoding.Default, so writer and reader agree when
            // both run on one machine.
            StreamWriter sw = new StreamWriter(fs, Encoding.Default);
            for (int i = 0; i < Count; i++)
            {
                // A group at Row 4, Index 0, X 10, Y 20 produces a line ending in ,4,0,10,20. The
                // numbers are written in decimal, which the base-10 Convert calls in LoadFormFile
                // read back.
                String value = this[i].Type.ToString() + "," + this[i].Row.ToString() + "," + this[i].Index.ToString()+","+this[i].X+","+this[i].Y;
                sw.WriteLine(value);
            }

            // The writer is closed before the stream so its buffered text is flushed into the
            // file.
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// Restores placement saved by SaveToFile onto groups that already exist. It never creates
        /// groups or items, and lines whose first field names no current group are ignored.
        /// </summary>
        public void LoadFormFile(string filename)
        {

            // FileMode.Open requires the file to exist and throws FileNotFoundException otherwise.
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None);
            StreamReader sr = new StreamReader(fs, Encoding.Default);

            string line = "";

            // ReadLine returns null at the end of the stream, which ends the loop. An empty file
            // leaves every group unchanged.
            while ((line = sr.ReadLine()) != null)
            {
                // A blank line splits into a single empty field, matches no group and is skipped.
                // A line that matches a group but has fewer than five fields throws
                // IndexOutOfRangeException when a missing field is read.
                string[] items = line.Split(',');
                
                ElementItems  group = IndexOfName(items[0]);
                if (group != null)
                {
                    // Each field is parsed in base 10. A non-numeric field throws FormatException
                    // and stops the load, leaving earlier groups updated and later ones unchanged.
                    group.Row = Convert.ToInt32(items[1],10);
                    group.Index = Convert.ToInt32(items[2],10);
                    group.X =Convert.ToInt32( items[3],10);
                    group.Y = Convert.ToInt32(items[4],10);

                }


            }


            sr.Close();
            fs.Close();
        }

         /// <summary>
         /// Replaces group and item captions with texts from the file named by
         /// Pub.CurrentlyLanguage. Groups are looked up in section Elements, keyed by the integer
         /// value of their Type, and items in section Element, keyed by their Id. Both keys go
         /// through Pub.Encode.
         /// </summary>
         public void LoadLanguage()
        {
            inifiles ls = new inifiles(Pub.CurrentlyLanguage);
            inifiles f = new inifiles(Application.StartupPath + "\\system.ini");
            string customized = f.IniReadValue("default", "Custom", "");
            for (int i = 0; i < Count; i++)
            {
                ElementItems el = this[i];

                // The cast takes the numeric value of Type, so a group is keyed here by that
                // number rather than by the text IndexOfName compares.
                int typeValue = (int)el.Type;
                // The current caption is passed as the third argument, and the result is assigned
                // back without the blank check used in the item loop below.
                el.Caption = ls.IniReadValue("Elements", Pub.Encode(typeValue.ToString()), el.Caption);
                for (int j = 0; j < el.Count; j++)
                {
                    ElementItem e = el[j];
                    // Because item keys use Id, items with different ids but the same English
                    // caption, such as 7004 and 7006, are translated independently. An id that
                    // appears in two groups, such as 1001, gets the same text in both.
                    string caption = ls.IniReadValue("Element", Pub.Encode(e.Id.ToString()), e.Caption);
                     // A blank or whitespace-only result leaves the existing caption untouched, so
                     // an empty entry in the language file cannot wipe an item's name.
                     if (caption.Trim() != "")
                     {
                         e.Caption = caption;
                     }
                }
            }
        }


    }
}
