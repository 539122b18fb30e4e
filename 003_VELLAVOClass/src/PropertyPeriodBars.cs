/*
 * Builds a fixed table that pairs label element types with lists of property strings, each written
 * as a name, a comma and a 0 or 1. The constructor fills the list in one set order: one entry per
 * element type, such as Barcode, TwoDimCode, TextLabel, DateLabel, ClockLabel, FormText and
 * ImageFile, and then AddOldPropertyPeriod appends five more entries for the ET-prefixed types.
 * Every entry goes through AddPropertyPeriods, which passes the option and its strings to the
 * PropertyPeriods constructor and appends the result. Callers read the table with IndexOf, which
 * returns the entry for one element type or null. The list itself is the only shared state, and
 * the order of the Add calls decides which entry a lookup meets first.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
namespace VELLAVO.Class
{
    /// <summary>
    /// 选项属性时段集合，时段级内部无排序，取出后排序
    /// </summary>
    public class PropertyPeriodBars : List<PropertyPeriods>
    {
        /// <summary>
        /// Private helper that every entry goes through; the constructor and AddOldPropertyPeriod
        /// call it once per element type. It does not check whether the option is already in the
        /// list, so adding the same option twice creates a second entry instead of replacing the
        /// first.
        /// </summary>
        void AddPropertyPeriods(ElementLabelType o, string[] strs)								//ElementType是Option
        {
            // The option and the string array are passed to PropertyPeriods unchanged. Any
            // splitting of the "name,flag" strings is left to that constructor, so a badly formed
            // string is not caught here.
            PropertyPeriods p = new PropertyPeriods(o, strs);
            // Add appends at the end, so entries sit in the order of the calls: the constructor's
            // own types first, then the five from AddOldPropertyPeriod. IndexOf scans in that same
            // order, so the order of the calls decides which entry wins when an option repeats.
            this.Add(p);
        }

        /// <summary>
        /// 找到指定选项的选项属性时段集合
        /// </summary>
        public PropertyPeriods IndexOf(ElementLabelType option)
        {
            // Linear scan from index 0 upward. This overloads List<T>.IndexOf, which takes an item
            // and returns an int; this version takes an ElementLabelType and returns the entry
            // itself. With the 18 entries the constructor adds and the 5 appended after them, a
            // lookup for ET单一临时航标 checks all 23 entries before it matches, because that entry is
            // added last.
            for (int i = 0; i < this.Count; i++)
            {
                // Compares each entry's Option with the argument using ==. Whatever
                // ElementLabelType's equality means for two values decides the match.
                if (this[i].Option == option)
                {
                    // Returns at the first match, so the entry added earliest for an option wins,
                    // and any later entry with the same option is never reached.
                    return this[i];
                }
            }
            // Returns null rather than throwing when no entry has the option, for example an
            // ElementLabelType that neither the constructor nor AddOldPropertyPeriod registered.
            // Callers must check for null before they read the result.
            return null;
        }

        /// <summary>
        /// 临时增加旧设置属性-增加qr码再打开图像默认老的设置为0
        /// </summary>
        public void AddOldPropertyPeriod()
        {

            // First of five entries with the same shape. Unlike the constructor's own lists, these
            // have no LHeight, LWidth, Labelx, Labely, Locked, FontPropBold or FixHeight names.
            // Only Height, Width, X, Y and LabelName carry 1, and every other name carries 0, so a
            // reader of these entries finds the plain size and position names flagged instead of
            // the L-prefixed ones.
            AddPropertyPeriods(ElementLabelType.ET永久航标,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,0", "Eddy,0",
                    "Print,0", "Height,1", "Width,1", "X,1", "Y,1", 
                    "Caption,0", "Fonttype,0", "HorizontalAlign,0", "VerticalAlign,0", 
                    "Frame,0", "FontSize,0", "BarcodeType,0", "Shape,0",
                    "LabelName,1", "StrikeOut,0", "Font,0", "Fill,0",
                    "ShapeEddy,0","Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                             "HoursClock,0"
                }
            );
            // Same strings, in the same order, as the ET永久航标 list above. Each call builds its own
            // array, so editing one list does not change the others.
            AddPropertyPeriods(ElementLabelType.ET临时镜像航标,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,0", "Eddy,0",
                    "Print,0", "Height,1", "Width,1", "X,1", "Y,1", 
                    "Caption,0", "Fonttype,0", "HorizontalAlign,0", "VerticalAlign,0", 
                    "Frame,0", "FontSize,0", "BarcodeType,0", "Shape,0",
                    "LabelName,1",  "StrikeOut,0", "Font,0", "Fill,0",
                    "ShapeEddy,0","Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                             "HoursClock,0"
                }
            );

            // Third copy of the same list, for ET单一临时镜像航标. It is appended after the two entries
            // above, so IndexOf reaches it only after it has passed them.
            AddPropertyPeriods(ElementLabelType.ET单一临时镜像航标,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,0", "Eddy,0",
                    "Print,0", "Height,1", "Width,1", "X,1", "Y,1", 
                    "Caption,0", "Fonttype,0", "HorizontalAlign,0", "VerticalAlign,0", 
                    "Frame,0", "FontSize,0", "BarcodeType,0", "Shape,0",
                    "LabelName,1",  "StrikeOut,0", "Font,0", "Fill,0",
                    "ShapeEddy,0","Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                     "HoursClock,0"
                }
            );

            // Fourth copy, for ET临时航标. Height, Width, X, Y and LabelName are again the only names
            // set to 1.
            AddPropertyPeriods(ElementLabelType.ET临时航标,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,0", "Eddy,0",
                    "Print,0", "Height,1", "Width,1", "X,1", "Y,1", 
                    "Caption,0", "Fonttype,0", "HorizontalAlign,0", "VerticalAlign,0", 
                    "Frame,0", "FontSize,0", "BarcodeType,0", "Shape,0",
                    "LabelName,1",  "StrikeOut,0", "Font,0", "Fill,0",
                    "ShapeEddy,0","Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                   "HoursClock,0"
                }
            );

            // Last copy and the last entry added to the whole table. A lookup for this option
            // therefore scans every earlier entry first.
            AddPropertyPeriods(ElementLabelType.ET单一临时航标,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,0", "Eddy,0",
                    "Print,0", "Height,1", "Width,1", "X,1", "Y,1", 
                    "Caption,0", "Fonttype,0", "HorizontalAlign,0", "VerticalAlign,0", 
                    "Frame,0", "FontSize,0", "BarcodeType,0", "Shape,0",
                    "LabelName,1",  "StrikeOut,0", "Font,0", "Fill,0",
                    "ShapeEddy,0","Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                 "HoursClock,0"
                }
            );
        }

        /// <summary>
        /// 航标属性时段
        /// </summary>
        public PropertyPeriodBars()
        {
            //箱形码
            AddPropertyPeriods(ElementLabelType.Barcode,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,1", "LineSize,0", "Eddy,1",
                    "Print,1", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "X,0", "Y,0", "Labelx,1", "Labely,1",
                    "Caption,0", "Fonttype,0", "HorizontalAlign,0", "VerticalAlign,0", 
                    "Frame,0", "FontSize,0", "BarcodeType,1", "Shape,0",
                    "LabelName,1",  "StrikeOut,0", "Font,0", "Fill,0",
                    "ShapeEddy,0","Twodimensioncode,1",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                              "HoursClock,0",
                                  "Locked,1",
                                  "BarcodeHeight,1",
                       "AdvertNumber,1",
                "Regions,1"
                }
            );
            // Compared with the Barcode entry just before it, this list sets BarcodeSize, Eddy and
            // BarcodeType to 0 and sets Xgtwodimensioncodever and Xgtwodimensioncodesize to 1. It
            // also leaves out BarcodeHeight, AdvertNumber and Regions. Both entries keep
            // Twodimensioncode, Print, Locked, LabelName, LHeight, LWidth, Labelx and Labely at 1.
            // Every text and styling name, such as Fonttype, Frame and Shape, is 0 here.
            AddPropertyPeriods(ElementLabelType.TwoDimCode,
    new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,0", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "X,0", "Y,0", "Labelx,1", "Labely,1",
                    "Caption,0", "Fonttype,0", "HorizontalAlign,0", "VerticalAlign,0", 
                    "Frame,0", "FontSize,0", "BarcodeType,0", "Shape,0",
                    "LabelName,1",  "StrikeOut,0", "Font,0", "Fill,0",
                    "ShapeEddy,0","Twodimensioncode,1",
                "Xgtwodimensioncodever,1",
                "Xgtwodimensioncodesize,1",
                                 "Monthformat,0",
                                    "Locked,1",
                              "HoursClock,0"
                }
            );
            //图像
            AddPropertyPeriods(ElementLabelType.Label,
                new string[] { 
                    "PrintUnit,1", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,0", "LWidth,0", "X,0", "Y,0", 
                    "Labelx,1", "Labely,1",
                    "Caption,0", "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,1", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,0", "Font,1",
                    "Fill,0","ShapeEddy,1",   "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                            "HoursClock,0",
                                 "ThousandSplit,1",
                                  "Fontthickness,1",
                                  "Locked,1",
                                  "Background,1",
                                  "Foreground,1",
                                  "Epbackground,1",
                                  "Epforeground,1",
                                  "PriceStyle,1",
                                   "Regions,1",
                                "ItemIndex,1"
                }
            );
            //文本
            AddPropertyPeriods(ElementLabelType.TextLabel,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "X,0", "Y,0", "Labelx,1", "Labely,1",
                    "Caption,1",
                    "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,1", "Font,1",
                    "Fill,0","ShapeEddy,1",     "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                "HoursClock,0",
                                      "Locked,1",
                                      "Autoline,1",
                                "ExtendNumber,1",
                                "AdvertNumber,1",
                                "Background,1",
                                "Foreground,1",
                                "Epbackground,1",
                                "Epforeground,1",
                                 "Regions,1",
                                "ItemIndex,1",
                                     "TextFormat,1"
                }
            );
            //日期
            AddPropertyPeriods(ElementLabelType.DateLabel,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,1", "DateFormat,1",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,0", "LWidth,0", "X,0", "Y,0", "Labelx,1", "Labely,1",
                    "Caption,0", "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,0", "Font,0",
                    "Fill,0","ShapeEddy,1",  "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,1",
                                   "Locked,1",
                                "HoursClock,0",
                                 "Fontthickness,1"
                                }
            );
            //时间
            AddPropertyPeriods(ElementLabelType.TimeLabel,
                new string[] { 
                    "PrintUnit,1", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,0", "LWidth,0", "X,0", "Y,0", 
                    "Labelx,1", "Labely,1",
                    "Caption,0", "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,1", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,0", "Font,0",
                    "Fill,0","ShapeEddy,1",      "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                  "Locked,1",
                                 "Fontthickness,1",
                                 "HoursClock,0"
                }
            );
            // Text-style names (LineSize, Fonttype, HorizontalAlign, VerticalAlign, Frame,
            // FontSize, Shape, FontPropBold, FontPropReverse, ShapeEddy) are 1, while Caption,
            // Font and FixHeight are 0. LHeight and LWidth are 1 here, while the DateLabel,
            // TimeLabel and ClockLabel entries set them to 0.
            AddPropertyPeriods(ElementLabelType.NumberLabel,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "X,0", "Y,0", 
                    "Labelx,1", "Labely,1",
                    "Caption,0", "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,0", "Font,0",
                    "Fill,0","ShapeEddy,1",      "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                  "Locked,1",
                                 "HoursClock,0"
                }
            );
            // String for string the same list as NumberLabel just above. The two are separate
            // arrays, so changing a flag for one type does not carry over to the other.
            AddPropertyPeriods(ElementLabelType.CountLabel,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "X,0", "Y,0", 
                    "Labelx,1", "Labely,1",
                    "Caption,0", "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,0", "Font,0",
                    "Fill,0","ShapeEddy,1",      "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                  "Locked,1",
                                 "HoursClock,0"
                }
            );
            // The only entry in the table with TimeFormat and HoursClock both set to 1; TimeLabel
            // and every other list set them to 0. Like DateLabel and TimeLabel, it sets LHeight
            // and LWidth to 0 and adds Fontthickness,1, which most other text-style entries do not
            // include.
            AddPropertyPeriods(ElementLabelType.ClockLabel,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,1", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,0", "LWidth,0", "X,0", "Y,0", 
                    "Labelx,1", "Labely,1",
                    "Caption,0", "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,0", "Font,0",
                    "Fill,0","ShapeEddy,1",      "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                  "Locked,1",
                                 "HoursClock,1",
                                 "Fontthickness,1"
                }
            );
            //从右边或左边算起第几位
            AddPropertyPeriods(ElementLabelType.BitLabel,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "X,0", "Y,0", 
                    "Labelx,1", "Labely,1",
                    "Caption,0", "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,0", "Font,0",
                    "Fill,0","ShapeEddy,1",      "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                               "HoursClock,0",
                                    "TextSplitType,0",
                                     "Locked,1",
                                    "TextSplitChar,0"
                }
            );
            //特定位置的字符
            AddPropertyPeriods(ElementLabelType.BitsLabel,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "X,0", "Y,0", 
                    "Labelx,1", "Labely,1",
                    "Caption,0", "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,0", "Font,1",
                    "Fill,0","ShapeEddy,1",      "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                   "HoursClock,0",
                                     "TextSplitType,1",
                                   "Locked,1",
                                     "TextSplitChar,1"
                }
            );
            //文本文件
            AddPropertyPeriods(ElementLabelType.TextFileLabel,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "X,0", "Y,0", "Labelx,1", "Labely,1",
                    "Caption,0", "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,1", "Font,0",
                    "Fill,0","ShapeEddy,1",       "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                       "Locked,1",
                                "HoursClock,0",
                                       "Autoline,1"
                }
            );
            // Close to the TextFileLabel list just before it: both set FixHeight to 1. This one
            // sets Caption to 1 and has no Autoline name, while TextFileLabel sets Caption to 0
            // and Autoline to 1.
            AddPropertyPeriods(ElementLabelType.MultiTextLabel,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "X,0", "Y,0", "Labelx,1", "Labely,1",
                    "Caption,1", "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,1", "Font,0",
                    "Fill,0","ShapeEddy,1",       "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                       "Locked,1",
                                "HoursClock,0"
                }
            );
            //表格
            AddPropertyPeriods(ElementLabelType.FormText,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,0", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "Rows,1", "Cols,1", "X,0", "Y,0", 
                    "Labelx,1", "Labely,1",
                    "Caption,1", "Fonttype,0", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,0", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,1", "Font,1",
                    "Fill,0","ShapeEddy,1",         "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                       "Locked,1",
                                "HoursClock,0",
                                      "Epbackground,1",
                                 "Epforeground,1",
                                 "Regions,1",
                                "ItemIndex,1"
                }
            );
            //表格下载区
            AddPropertyPeriods(ElementLabelType.FormTable,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,0", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "Rows,1", "Cols,1", "X,0", "Y,0", 
                    "Labelx,1", "Labely,1",
                    "Caption,0", "Fonttype,0", "HorizontalAlign,0", "VerticalAlign,0", 
                    "Frame,0", "FontSize,0", "BarcodeType,0", "Shape,0",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,0", "FontPropReverse,0",
                    "FixHeight,0", "Font,0",
                    "Fill,0","ShapeEddy,0",    "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                      "Locked,1",
                                "HoursClock,0"
                }
            );
            //图像文件
            AddPropertyPeriods(ElementLabelType.ImageFile,
                new string[] { 
                    "ImageNo,1", "PrintUnit,0", "DateFormatChar,0",
                    "DateFormat,0", "TimeFormat,0", "BarcodeSize,0",
                    "LineSize,0", "Eddy,0", "Print,0", "Height,0",
                    "Width,0", "LHeight,1", "LWidth,1", "X,0", "Y,0",
                    "Labelx,1", "Labely,1", "Caption,0", "Fonttype,0",
                    "HorizontalAlign,0", "VerticalAlign,0", "Frame,0",
                    "FontSize,0", "BarcodeType,0", "Shape,0", "LabelName,1",
                    "StrikeOut,0", "FontPropBold,0", "FontPropReverse,0",
                    "FixHeight,0", "Font,0", "Fill,0", "ShapeEddy,1",
                    "Twodimensioncode,0", "Xgtwodimensioncodever,0",
                    "Xgtwodimensioncodesize,0", "Monthformat,0", "Locked,1",
                    "HoursClock,0", "Regions,1" ,"ItemIndex,1","Stretch,1"
                }
            );
            //静态文本
            AddPropertyPeriods(ElementLabelType.StaticTextLabel,
                new string[] { 
                    "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "X,0", "Y,0", "Labelx,1", "Labely,1",
                    "Caption,0",
                    "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,0", "Font,0",
                    "Fill,0","ShapeEddy,1",    "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                   "Locked,1",
                                  "HoursClock,0"
                }
            );
            // The only list that contains TextNo, and it is placed first with flag 0, much as
            // ImageFile starts with ImageNo,1. Apart from that, it matches the StaticTextLabel
            // list except that Caption and FixHeight are 1 here instead of 0.
            AddPropertyPeriods(ElementLabelType.TextNoLabel,
                new string[] { 
                    "TextNo,0", "PrintUnit,0", "DateFormatChar,0", "DateFormat,0",
                    "TimeFormat,0", "BarcodeSize,0", "LineSize,1", "Eddy,0",
                    "Print,1", "Height,0", "Width,0", "LHeight,1", "LWidth,1", "X,0", "Y,0", "Labelx,1", "Labely,1",
                    "Caption,1",
                    "Fonttype,1", "HorizontalAlign,1", "VerticalAlign,1", 
                    "Frame,1", "FontSize,1", "BarcodeType,0", "Shape,1",
                    "LabelName,1",  "StrikeOut,0", "FontPropBold,1", "FontPropReverse,1",
                    "FixHeight,1", "Font,0",
                    "Fill,0","ShapeEddy,1",    "Twodimensioncode,0",
                "Xgtwodimensioncodever,0",
                "Xgtwodimensioncodesize,0",
                                 "Monthformat,0",
                                   "Locked,1",
                                  "HoursClock,0"
                }
            );

            // Runs last, so the five ET entries always follow the 18 constructor entries, and
            // every new instance holds all 23. AddOldPropertyPeriod is public, so calling it again
            // appends five more entries with the same options; IndexOf would still return the
            // first set.
            AddOldPropertyPeriod();
        }
    }
}
