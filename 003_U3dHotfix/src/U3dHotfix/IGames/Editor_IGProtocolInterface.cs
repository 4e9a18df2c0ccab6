/*
 * Exports the interface description of every IGInitData subclass in that type's assembly. For each
 * game type it writes an HTML page and a form-description JSON file under SaveDir, then writes one
 * combined JSON array of all the form descriptions. _Gen drives the scan, and _GenHtml builds each
 * page from three generators. Each generator walks the fields that GetAFieldArr returns on a
 * freshly created WeProto: JSONHtmlData builds form entries, WeJson builds an indented sample
 * body, and WeData builds script calls that lay out a table of cards. All three skip fields marked
 * ReWrite, and the combined file is written only after every type has been handled.
 */
using CSUtils;
using CSUtils.WeProtoCore;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;
using U3dUtils;
using UnityEditor;
using UnityEngine;
using System.Reflection;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// Static-only editor helper; its state is the cached save folder plus constants shared by the
    /// nested generator classes.
    /// </summary>
    public class Editor_IGProtocolInterface
    {
        private const string _tag = nameof(Editor_IGProtocolInterface);
        /// <summary>
        /// Every output file goes under this folder. The path is built on first access from
        /// Application.productName and cached in _path, so later reads reuse it without rebuilding.
        /// </summary>
        private static string SaveDir
        {
            get
            {
                if (_path == null)
                {
                    _path = "/Library/WebServer/Documents/ABs/" + Application.productName + "/互动API-2";
                }
                return _path;
            }
        }
        private static string _path = null;

        /// <summary>
        /// Subclasses of this type are exported, and its assembly is the only one scanned in _Gen.
        /// </summary>
        static Type type_IGInitData = typeof(IGInitData);

        /// <summary>
        /// Opening HTML markup written before the pre block; html_end closes body and html after
        /// it.
        /// </summary>
        const string html_start = "\n<!DOCTYPE html>\n<html lang='en'>\n    <head>\n        <meta charset='UTF-8'>\n        <title>Title</title>\n    </head>\n    <body> \n        <div id='root'></div>\n";

        const string html_end = "\n    </body>\n</html>\n";

        /// <summary>
        /// Type ids that JSONHtmlData.Gen leaves out of the form JSON and the combined list; these
        /// types still get their HTML page.
        /// </summary>
        const int c1002 = 1002;
        const int c1001 = 1001;

        [MenuItem("小游戏/互动游戏/生成接口 xml")]
        static void _Gen()
        {
            {
                // Clears the log and reinitialises it before the export, so the log holds only
                // messages from this run.
                CLogCat.GetInstance().Clear(true);
                CLogCat.GetInstance().Init(true, true, false);
            }
            // Runs before any WeProto.GetNewObj call made by the export below.
            AutoCodeWeProto.Register_CMusicInteract.RegisterWeProtoType();
            Assembly asm = type_IGInitData.Assembly;
            // Collects one form-description string per exported type; empty strings from excluded
            // ids are never added.
            var list_jsonHtmlData = new List<string>();
            Type[] arr = asm.GetTypes();
            for (int i = 0; i < arr.Length; i++)
            {
                var type = arr[i];
                // IsSubclassOf is false for IGInitData itself and true for indirect subclasses, so
                // every type deriving from it at any depth is exported.
                if (type.IsSubclassOf(type_IGInitData))
                {
                    _GenHtml(type, list_jsonHtmlData);
                }
            }

            // Called once after the loop, so the combined file reflects every type found in this
            // run.
            JSONHtmlData.WeToJsonHttp(list_jsonHtmlData);
        }

        /// <summary>
        /// 生成JSON
        /// </summary>
        /// <param name="type"></param>
        /// <param name="list_jsonHtmlData"></param>
        static void _GenHtml(Type type, List<string> list_jsonHtmlData)
        {
            // A new instance carries the default field values, and every sample value written
            // below comes from it.
            var weProto = WeProto.GetNewObj(type);
            var ssb = new StringBuilder();

            ssb.Append(html_start);

            // The type id selects the game info and forms the file name prefix.
            var typeId = weProto.m__typeId.c;

            var gameInfo = GameTypeList.gameType_gameInfoDic[typeId];
            // Gives names such as "1005_Name" for type id 1005; the .html and .json files for this
            // type both use it.
            var igName = $"{weProto.m__typeId.c}_{gameInfo.gameTypeName}";

            // Gen also writes this type's own .json file as a side effect, and returns an empty
            // string for excluded ids.
            var str = JSONHtmlData.Gen(type, weProto, igName);

            if (!string.IsNullOrEmpty(str))
            {
                list_jsonHtmlData.Add(str);
            }

            ssb.Append("<pre style='word-wrap: break-word; white-space: pre-wrap;'>\n\t");

            var ssbJson = new StringBuilder();
            // The true flag makes array fields carry a trailing note line in this displayed copy
            // of the sample JSON.
            WeJson.WeToJson(type, weProto, ssbJson, "\t", true);
            var json = ssbJson.ToString();
            ssb.Append(json);

            ssb.Append("</pre>\n");

            ssb.Append(html_end);
            // The sample's line count sizes the card table's start position. For example, 20 lines
            // give a start of (30, 20*15+50) = (30, 350), which places the cards below the pre
            // block.
            var arrs = json.Split('\n');
            var dataCard = WeData.GenDataCard(type, weProto, "\t\t\t", new Vector2(30, arrs.Length * 15 + 50), igName);

            // Path is relative to the project folder; the template must contain the "//dataStart"
            // marker, which is replaced by the generated card script.
            string templatePathHtml = "Assets/U3dHotfix/MusicInteract/ResourcesAB/MusicInteract" + "/Games/Common/Scripts/Editor/Editor_IGProtocolInterface.html";

            var templateHtmlCard = CFile.ReadAllText(templatePathHtml);
            templateHtmlCard = templateHtmlCard.Replace("//dataStart", dataCard);

            // The filled template is appended after html_end, so the page text runs header, pre
            // block, closing tags, then template.
            ssb.Append(templateHtmlCard);

            string savePath = SaveDir + "/" + igName + ".html";
            CFile.WriteAllText(savePath, ssb.ToString());
        }

        /// <summary>
        /// 生成JSON数据
        /// </summary>
        static class JSONHtmlData
        {
            /// <summary>
            /// 生成JSON
            /// </summary>
            /// <param name="type"></param>
            /// <param name="weProto"></param>
            static public string Gen(Type type, WeProto weProto, string igName)
            {
                int typeId = weProto.m__typeId.c;
                if (typeId == c1002 ||
                    typeId == c1001)
                {
                    return "";
                }

                var ssb = new StringBuilder();

                ssb.Append("\n{\n");
                ssb.Append("\n");
                ssb.Append("\"name\":\"" + igName + "\",\n");
                // The type id is written as a bare number, while name is quoted.
                ssb.Append(string.Format("\"type\":{0},\n", weProto.m__typeId.c));
                ssb.Append("\n");
                ssb.Append("\"formJsonList\":");

                // Appends the form entry array directly into ssb, so it follows the
                // "formJsonList": key.
                WeToJson(type, weProto, ssb, "   ");

                ssb.Append("\n\n\n\n}");
                var json = ssb.ToString();
                string savePath = SaveDir + "/" + igName + ".json";
                CFile.WriteAllText(savePath, json);
                return json;
            }


            /// <summary>
            /// Appends a JSON array of form entries, one per field, each with label, key, widget
            /// type, optional list, rules, placeholder and value. A nested entry may also carry a
            /// child array. Passing null for ssb starts a new builder, which is how nested object
            /// values are produced as standalone text.
            /// </summary>
            static StringBuilder WeToJson(Type type, WeProto weProto, StringBuilder ssb, string spaceStr)
            {
                if (ssb == null) { ssb = new StringBuilder(); }
                var spaceStr_2 = spaceStr + "   ";
                ssb.Append("[\n");
                var arr = weProto.GetAFieldArr();
                // len is the full field count including skipped fields, so the "last entry" test
                // below compares against the last array slot, not the last emitted entry.
                var len = arr.Length;
                for (int i = 0; i < arr.Length; i++)
                {
                    var field = arr[i];
                    var af = field.aField;

                    // ReWrite fields produce no entry at all.
                    if (af.eFieldWeType == EFieldWeType.ReWrite)
                    { continue; }

                    // Lower-casing turns a boolean True into "true"; a null value becomes an empty
                    // quoted string.
                    var value = field.value == null ? "" : field.value.ToString().ToLower();
                    string types = ("\"" + value + "\"");
                    // A field whose index is 10 emits no entry; only its value text is set to the
                    // type id, and nothing is appended for it.
                    if (field.index == 10)
                    {
                        types = string.Format("\"{0}\"", weProto.m__typeId.c);

                    }
                    else
                    {
                        // Opens the entry object; the enum branch below removes this text again
                        // when it rejects a field.
                        ssb.Append(spaceStr + "{");
                        string componentTypeName = "";
                        string list = "";
                        string child = "";
                        switch (af.efieldType)
                        {
                            case EBaseType.TypeNull:
                                break;
                            case EBaseType.Boolean:

                                // Booleans become a switch with a fixed two-item choice list whose
                                // values are true and false.
                                componentTypeName = "switch";
                                list = @"[{""name"":""是"",""value"":true},{""name"":""否"",""value"":false}]";
                                break;
                            case EBaseType.Byte:
                            case EBaseType.SByte:
                            case EBaseType.Int16:
                            case EBaseType.Int32:
                            case EBaseType.Int64:
                            case EBaseType.UInt16:
                            case EBaseType.UInt32:
                            case EBaseType.UInt64:
                            case EBaseType.Float:
                            case EBaseType.Double:

                                componentTypeName = "inputnumber";
                                break;
                            case EBaseType.String:

                                // String fields choose their widget by material type. A material
                                // type not listed here leaves the widget type empty.
                                switch (af.eMatType)
                                {
                                    case EMatType.String:
                                        componentTypeName = "input";
                                        break;
                                    case EMatType.AudioClip:
                                        // The embedded quote-comma splices an extra key into the
                                        // output. For example, it yields
                                        // "type":"upload","uploadType":"audio" when written
                                        // between the type quotes below.
                                        componentTypeName = "upload\",\"uploadType\":\"audio";
                                        break;
                                    case EMatType.Video:
                                        componentTypeName = "upload\",\"uploadType\":\"video";
                                        break;
                                    case EMatType.Texture:
                                        componentTypeName = "upload\",\"uploadType\":\"img";
                                        break;
                                    case EMatType.File:
                                        componentTypeName = "upload\",\"uploadType\":\"file";
                                        break;
                                    case EMatType.Color:
                                        componentTypeName = "color";
                                        break;
                                }
                                break;

                            case EBaseType.Enum:

                                // Enums become a select whose list pairs each numeric enum value
                                // with a display name taken from the field's explain text.
                                componentTypeName = "select";

                                list = "[";

                                {
                                    // The explain text holds one name per enum value, separated by
                                    // a block character, in the same order as Enum.GetValues
                                    // returns them.
                                    var arr2 = af.explain.Split('█');

                                    Array ss_1 = Enum.GetValues(af.fieldType);

                                    // When the name count differs from the value count, the field
                                    // is logged and skipped.
                                    if (ss_1.Length != arr2.Length)
                                    {
                                        string s_1 = string.Format("数据不相等....{0}....{1}", weProto.m__typeTag, af);
                                        CLog.Ex(_tag, s_1);
                                        // Shrinking the length removes the spaceStr plus "{"
                                        // appended for this entry, so no half-written entry
                                        // remains.
                                        ssb.Length -= spaceStr.Length + 1;
                                        continue;
                                    }

                                    for (int j = 0; j < ss_1.Length; ++j)
                                    {
                                        var v = ss_1.GetValue(j);
                                        // For example, an enum value 2 named " b " adds
                                        // {"value":"2", "name":"b"}, with the name trimmed and a
                                        // comma after it.
                                        list += string.Format("{{\"value\":\"{0}\", \"name\":\"{1}\"}},", (int)v, arr2[j].Trim());
                                    }
                                    // Drops the comma after the final pair before the list is
                                    // closed.
                                    list = list.Substring(0, list.Length - 1);
                                }
                                list += "]";

                                break;
                            case EBaseType.ArrList:
                                componentTypeName = "group";
                                if (af.fieldSubTypeIsSimpleType == true)
                                {
                                    types = "[{}]";

                                }
                                else
                                {
                                    types = " [{\"" + field.aField.fieldSubType.Name + "\":\"\"}]";
                                    child = WeToJsonArr(weProto, field, null, spaceStr_2).ToString();
                                }

                                // Whatever the branches above produced, an ArrList entry is
                                // finally written as an inputjson widget with value [] and no
                                // child.
                                child = "";
                                componentTypeName = "inputjson";
                                types = "[]";
                                break;
                            case EBaseType.ArrArr:

                                componentTypeName = "group";
                                if (af.fieldSubTypeIsSimpleType == true)
                                {
                                    types = "[{}]";

                                }
                                else
                                {
                                    types = " [{\"" + field.aField.fieldSubType.Name + "\":\"\"}]";
                                    child = WeToJsonArrArr(type, weProto, field, null, spaceStr_2).ToString();
                                }

                                // Like ArrList, an ArrArr entry ends as an inputjson widget with
                                // value [] and no child.
                                child = "";
                                componentTypeName = "inputjson";
                                types = "[]";

                                break;

                            case EBaseType.WeProtoObj:
                            case EBaseType.WeProtoObj_Generic:

                                componentTypeName = "group";
                                // Nested protocol objects are instantiated to read their own
                                // default fields.
                                var weProto_2 = WeProto.GetNewObj(af.fieldType);
                                if (weProto_2 != null)
                                {
                                    types = WeToJson(af.fieldType, weProto_2, null, spaceStr_2).ToString();
                                }
                                else
                                {
                                    types = @"""""";
                                }
                                // The entry is finally written as an inputjson widget; the value
                                // assigned below replaces the one just computed.
                                componentTypeName = "inputjson";

                                if (weProto_2 != null)
                                {
                                    // WeJson output without the note line, so the embedded text
                                    // has no comment lines.
                                    var v_1 = Editor_IGProtocolInterface.WeJson.WeToJson(af.fieldType, weProto_2, null, spaceStr_2, false).ToString();
                                    // Newlines become spaces and quotes are escaped, turning the
                                    // nested sample JSON into one quoted JSON string value. When
                                    // no instance can be created, the value is {} instead.
                                    v_1 = v_1.Replace("\n", " ");
                                    v_1 = v_1.Replace("\"", "\\\"");

                                    types = "\"" + v_1 + "\"";
                                }
                                else
                                {
                                    types = "{}";
                                }
                                break;
                            case EBaseType.TypeObj:

                                // TypeObj fields become a table widget with an empty value text.
                                componentTypeName = "table";
                                types = "";
                                break;
                            // Enum2 keeps an empty widget type and the initial quoted value.
                            case EBaseType.Enum2:

                                break;
                        }

                        ssb.Append("\"label\":\"" + af.chineseName + "\", ");

                        ssb.Append("\"key\":\"" + af.fieldName + "\",  ");

                        ssb.Append("\"type\":\"" + componentTypeName + "\",  ");

                        // The list key appears only for switches and selects, which are the only
                        // widgets that set list here.
                        if (!string.IsNullOrEmpty(list))
                        {
                            ssb.Append("\"list\":" + list + ",   ");
                        }

                        // Requisite fields get a required rule with a message; all others get an
                        // empty rules array.
                        if (af.eFieldWeType == EFieldWeType.Requisite)
                        {
                            ssb.Append("\"rules\":[{ \"required\": true, \"message\": \"不能为空\"}],  ");
                        }
                        else
                        {
                            ssb.Append("\"rules\":[],  ");
                        }
                        ssb.Append("\"placeholder\":\"\",  ");
                        // Without child text the entry ends at value; otherwise a child array
                        // follows, closed with spaceStr plus "]".
                        if (string.IsNullOrEmpty(child))
                        {
                            ssb.Append("\"value\":" + types);
                        }
                        else
                        {
                            ssb.Append("\"value\":" + types + ",  ");
                            ssb.Append("\"child\":[" + child);
                            ssb.Append(spaceStr + "]");
                        }

                        // Closes the entry, with a comma unless this is the last field slot.
                        if (i == len - 1) { ssb.Append("}\n"); }
                        else
                        {
                            ssb.Append("},\n");
                        }
                    }
                }

                var total = ssb.ToString();
                // If skipped trailing fields left the last written entry ending in a comma, the
                // comma before the final newline is removed so the array closes cleanly.
                if (total.EndsWith(",\n"))
                {
                    ssb.Remove(ssb.Length - 2, 1);
                }
                ssb.Append(spaceStr + "]");
                return ssb;
            }


            /// <summary>
            /// Appends form entries for one sample element of a list field. Only complex element
            /// types (lists, nested objects, Enum2) produce output, by recursing into WeToJson on a
            /// fresh element instance. Simple element types append nothing.
            /// </summary>
            static StringBuilder WeToJsonArr(WeProto weProto, WeField field, StringBuilder ssb, string spaceStr)
            {
                if (ssb == null) { ssb = new StringBuilder(); }
                var af = field.aField;
                // len is 1, so exactly one element is described and no separating comma is ever
                // written.
                var len = 1;
                var spaceStr_2 = spaceStr + "   ";
                for (int i = 0; i < len; i++)
                {
                    switch (af.efieldSubType)
                    {
                        case EBaseType.ArrList:
                        case EBaseType.ArrArr:
                        case EBaseType.WeProtoObj:
                        case EBaseType.WeProtoObj_Generic:
                        case EBaseType.Enum2:
                            {
                                var weProto_2 = WeProto.GetNewObj(af.fieldSubType);
                                if (weProto_2 != null)
                                {
                                    WeToJson(af.fieldType, weProto_2, ssb, spaceStr_2 + "  ").ToString();
                                }
                            }
                            break;
                    }
                    if (i == len - 1) { ssb.Append(""); }
                    else { ssb.Append(","); }
                }
                return ssb;
            }
            /// <summary>
            /// Describes a list of lists as two sample elements from WeToJsonArr, separated by a
            /// comma.
            /// </summary>
            static StringBuilder WeToJsonArrArr(Type type, WeProto weProto, WeField field, StringBuilder ssb, string spaceStr)
            {
                if (ssb == null) { ssb = new StringBuilder(); }
                var spaceStr_1 = spaceStr + "   ";
                const int len = 2;
                for (int i = 0; i < len; i++)
                {
                    WeToJsonArr(weProto, field, ssb, spaceStr + "  ");
                    if (i == len - 1) { ssb.Append(""); }
                    else { ssb.Append(","); }
                }
                return ssb;
            }


            /// <summary>
            /// 生成配置的http接口 用于请求各游戏的config
            /// </summary>
            /// <param name="list"></param>
            static public void WeToJsonHttp(List<string> list)
            {
                var ssb = new StringBuilder();
                ssb.Append("\n\n[\n\n");

                for (int i = 0; i < list.Count; i++)
                {
                    var item = list[i];
                    ssb.Append(item);
                    ssb.Append(",");
                }
                // With items present this strips the final comma. With an empty list it strips the
                // last newline of the opening text instead, leaving an empty array.
                ssb.Remove(ssb.Length - 1, 1);
                ssb.Append("\n\n]\n\n");
                string savePath = SaveDir + "/" + "igData_http.json";
                CFile.WriteAllText(savePath, ssb.ToString());

            }
        }

        /// <summary>
        /// 生成用于发送和显示的json数据
        /// </summary>
        static class WeJson
        {
            /// <summary>
            /// 生成用于发送和显示的json数据
            /// </summary>
            /// <param name="type"></param>
            /// <param name="weProto"></param>
            /// <param name="ssb"></param>
            /// <param name="spaceStr"></param>
            /// <returns></returns>
            static public StringBuilder WeToJson(Type type, WeProto weProto, StringBuilder ssb, string spaceStr, bool isHasTipsText)
            {
                if (ssb == null) { ssb = new StringBuilder(); }
                ssb.Append("{\n");
                // Members sit one indent step deeper than the braces, which use spaceStr.
                var spaceStr_2 = spaceStr + "   ";
                var arr = weProto.GetAFieldArr();
                for (int i = 0; i < arr.Length; i++)
                {
                    var field = arr[i];
                    var af = field.aField;

                    // Skipped fields still count toward the last-index test at the end of the
                    // loop.
                    if (af.eFieldWeType == EFieldWeType.ReWrite)
                    { continue; }

                    switch (af.efieldType)
                    {
                        case EBaseType.TypeNull:
                            break;
                        case EBaseType.Boolean:
                            // Lower-cased so a boolean prints as the JSON literal true or false.
                            ssb.Append(spaceStr_2 + "\"" + af.fieldName + "\": " + field.value.ToString().ToLower());
                            break;
                        case EBaseType.Byte:
                        case EBaseType.SByte:
                        case EBaseType.Int16:
                        case EBaseType.Int32:
                        case EBaseType.Int64:
                        case EBaseType.UInt16:
                        case EBaseType.UInt32:
                        case EBaseType.UInt64:
                        case EBaseType.Float:
                        case EBaseType.Double:
                            // Numbers are written with the value's default string form, unquoted.
                            ssb.Append($"{spaceStr_2}\"{af.fieldName}\": {field.value}");
                            break;
                        case EBaseType.String:
                            // Strings are quoted without escaping the value's contents.
                            ssb.Append($"{spaceStr_2}\"{af.fieldName}\": \"{field.value}\"");
                            break;
                        case EBaseType.Enum:
                            // Enums are written as their numeric value, not their name.
                            ssb.Append($"{spaceStr_2}\"{af.fieldName}\": {(int)field.value}");
                            break;
                        case EBaseType.ArrList:
                            ssb.Append(spaceStr_2 + "\"" + af.fieldName + "\": " + "[\n");

                            {
                                // The array body is indented four spaces deeper than the field
                                // name, and the closing bracket returns to the field's indent.
                                WeToJsonArr(type, weProto, field, ssb, spaceStr_2 + "    ", isHasTipsText);
                            }

                            ssb.Append(spaceStr_2 + "]");
                            break;
                        case EBaseType.ArrArr:

                            ssb.Append(spaceStr_2 + "\"" + af.fieldName + "\": " + "[\n");
                            {
                                WeToJsonArrArr(type, weProto, field, ssb, spaceStr_2 + "    ", isHasTipsText);
                            }

                            ssb.Append(spaceStr_2 + "]");
                            break;
                        case EBaseType.WeProtoObj:
                            {
                                // Plain WeProtoObj fields are written as 0; only the generic kind
                                // is expanded.
                                ssb.Append(spaceStr_2 + "\"" + af.fieldName + "\": " + "0");
                            }
                            break;
                        case EBaseType.WeProtoObj_Generic:
                            {
                                ssb.Append(spaceStr_2 + "\"" + af.fieldName + "\": ");
                                // The nested object opens right after the key and uses a two-space
                                // deeper indent.
                                var weProto_2 = WeProto.GetNewObj(af.fieldType);
                                if (weProto_2 != null)
                                {
                                    WeToJson(af.fieldType, weProto_2, ssb, spaceStr_2 + "  ", isHasTipsText);
                                }
                            }
                            break;
                        case EBaseType.TypeObj:
                            ssb.Append(spaceStr_2 + "\"" + af.fieldName + "\": " + "0");
                            break;
                        case EBaseType.Enum2:
                            ssb.Append(spaceStr_2 + "\"" + af.fieldName + "\": " + "0");
                            break;
                        default:
                            ssb.Append(spaceStr_2 + "\"" + af.fieldName + "\": " + 0);
                            break;
                    }

                    // Each pair ends with a comma and newline except at the last array slot.
                    if (i == arr.Length - 1) { ssb.Append("\n"); }
                    else { ssb.Append(",\n"); }
                }
                ssb.Append(spaceStr + "}");
                return ssb;
            }


            /// <summary>
            /// Writes the body of one sample array for a list field: two elements chosen by the
            /// element type, each on its own line with a comma after the first. Scalar elements
            /// come from _GetItem; generic objects recurse into WeToJson; other complex kinds write
            /// only indentation.
            /// </summary>
            static void WeToJsonArr(Type type, WeProto weProto, WeField field, StringBuilder ssb, string spaceStr, bool isHasTipsText)
            {
                var af = field.aField;
                // Two sample elements are always written, whatever the real list length.
                const int len = 2;
                for (int i = 0; i < len; i++)
                {
                    switch (af.efieldSubType)
                    {
                        case EBaseType.TypeNull:
                            break;
                        case EBaseType.Boolean:
                            // Index i is 0 or 1 here, so the first two list items are used when
                            // present.
                            ssb.Append(spaceStr + _GetItem(field, i).ToString().ToLower());
                            break;
                        case EBaseType.Byte:
                        case EBaseType.SByte:
                        case EBaseType.Int16:
                        case EBaseType.Int32:
                        case EBaseType.Int64:
                        case EBaseType.UInt16:
                        case EBaseType.UInt32:
                        case EBaseType.UInt64:
                        case EBaseType.Float:
                        case EBaseType.Double:
                            ssb.Append($"{spaceStr} {_GetItem(field, i)}");
                            break;
                        case EBaseType.String:
                            ssb.Append($"{spaceStr} \"{_GetItem(field, i)}\"");
                            break;
                        case EBaseType.Enum:
                            // Convert.ToInt64 gives the enum's numeric value regardless of its
                            // underlying integer type.
                            ssb.Append($"{spaceStr} {Convert.ToInt64(_GetItem(field, i))}");
                            break;
                        case EBaseType.ArrList:
                            {
                                ssb.Append(spaceStr + "  [\n");
                                ssb.Append(spaceStr + "]");
                            }
                            break;
                        case EBaseType.ArrArr:
                            {
                                ssb.Append(spaceStr + " ");
                            }
                            break;
                        case EBaseType.WeProtoObj:
                            {
                                ssb.Append(spaceStr + "  ");
                            }
                            break;
                        case EBaseType.WeProtoObj_Generic:
                            {
                                ssb.Append(spaceStr + "  ");
                                var weProto_2 = WeProto.GetNewObj(af.fieldSubType);
                                if (weProto_2 != null)
                                {
                                    // The element object uses a tab deeper indent than the array
                                    // items.
                                    WeToJson(af.fieldSubType, weProto_2, ssb, spaceStr + "\t", isHasTipsText);
                                }

                            }
                            break;
                        case EBaseType.TypeObj:
                            ssb.Append(spaceStr + " ");
                            break;
                        case EBaseType.Enum2:
                            ssb.Append(spaceStr + " ");
                            break;
                    }
                    if (i == len - 1) { ssb.Append("\n"); }
                    else { ssb.Append(",\n"); }
                }

                // The note line is only wanted in the displayed copy; WeJson output embedded in
                // form values is built with the flag off.
                if (isHasTipsText == true)
                {
                    ssb.Append(spaceStr + " //数组......\n");
                }

            }


            /// <summary>
            /// Returns item i of the field's list value when the value is a list with a non-null
            /// item at that position. Otherwise it returns the element type's default, for example
            /// 0 for int and false for bool, or an empty string for reference types.
            /// </summary>
            private static object _GetItem(WeField field, int i)
            {
                var items = field.value as System.Collections.IList;
                if (items != null && i < items.Count && items[i] != null) { return items[i]; }
                var t = field.aField.fieldSubType;
                return t != null && t.IsValueType ? Activator.CreateInstance(t) : "";
            }

            /// <summary>
            /// Writes three rows for a list of lists, each row produced by WeToJsonArr at a
            /// two-space deeper indent, separated by commas.
            /// </summary>
            static void WeToJsonArrArr(Type type, WeProto weProto, WeField field, StringBuilder ssb, string spaceStr, bool isHasTipsText)
            {
                const int len = 3;
                for (int i = 0; i < len; i++)
                {
                    WeToJsonArr(type, weProto, field, ssb, spaceStr + "  ", isHasTipsText);
                    if (i == len - 1) { ssb.Append("\n"); }
                    else { ssb.Append(",\n"); }
                }
            }
        }

        /// <summary>
        /// 生成卡片风格的 json 数据
        /// </summary>
        static class WeData
        {
            /// <summary>
            /// JSON-->DataCard
            /// </summary>
            /// <param name="type"></param>
            /// <param name="weProto"></param>
            /// <param name="spaceStr"></param>
            /// <returns></returns>
            static public string GenDataCard(Type type, WeProto weProto, string spaceStr, Vector2 startOffectPos, string igName)
            {

                // Shared list that receives every card row in creation order; a row's position in
                // it is its index and so its vertical slot.
                var totalFieldList = new List<WeFieldCardData>();
                var ssbCCard = new StringBuilder();
                GenDataCard(totalFieldList, type, weProto, ssbCCard, spaceStr, startOffectPos, igName);
                return ssbCCard.ToString();

            }

            /// <summary>
            /// Builds a header row plus one row per field (nested generic fields add their own
            /// child rows), emits each row's drawing calls, and ends with one blank white card
            /// placed below the table.
            /// </summary>
            static void GenDataCard(List<WeFieldCardData> _totalFieldList, Type type, WeProto weProto, StringBuilder ssb, string spaceStr, Vector2 startOffectPos, string igName)
            {
                // Header row without a card parent; it becomes the parentField of every top-level
                // field row, so its depth is 0 and it takes index 0.
                WeFieldCardData colorTemp = new WeFieldCardData().Init(_totalFieldList, null, null, type.Name, igName, "...", "...", "...", "...", "#aaaaaa", EBaseType.Boolean, typeof(bool));
                // Creating the card data creates all field rows as a side effect, appending them
                // to _totalFieldList after the header.
                WeDataCardData weDataCardData = new WeDataCardData().Init(_totalFieldList, weProto, colorTemp);

                // Rows are drawn in list order, which is parent before children because each row
                // adds itself before creating its sub-rows.
                for (int i = 0; i < _totalFieldList.Count; i++)
                {
                    var item = _totalFieldList[i];
                    item.DarwToHtml(startOffectPos, ssb, spaceStr);
                }
                // For example, a start y of 350 with 10 rows places the trailing white card at 350
                // + 10*20 + 100 = 650.
                float tip_to_row = startOffectPos.y + _totalFieldList.Count * 20 + 100;
                ssb.Append(string.Format("{0}CreateCard('', 0,  {1}, 300,\"#ffffff\", m_parentDiv);\n",
                    spaceStr,
                    tip_to_row));
            }

            /// <summary>
            /// 卡片
            /// </summary>
            public class WeDataCardData
            {
                /// <summary>
                /// 父项
                /// </summary>
                internal WeFieldCardData parentField;

                /// <summary>
                /// Creates one row per non-ReWrite field under parentField, then fixes the column
                /// widths. Rows read these widths through their parent link when drawn.
                /// </summary>
                public WeDataCardData Init(List<WeFieldCardData> _totalFieldList, WeProto weProto, WeFieldCardData parentField)
                {
                    this.parentField = parentField;
                    var arr = weProto.GetAFieldArr();
                    for (int i = 0; i < arr.Length; i++)
                    {
                        var field = arr[i];
                        var af = field.aField;

                        if (af.eFieldWeType == EFieldWeType.ReWrite)
                        { continue; }
                        new WeFieldCardData().Init(_totalFieldList, this, this.parentField, field);
                    }

                    // Must run after every row of this object exists, because it reads the
                    // children that the row constructors added to parentField.subFieldList.
                    CalcMaxLen();
                    return this;
                }

                /// <summary>
                /// 计算 每列长度
                /// </summary>
                void CalcMaxLen()
                {

                    // Takes, for each column, the widest measured text among this object's rows;
                    // fields start at 0, so an object with no rows keeps width 0.
                    for (int i = 0; i < parentField.subFieldList.Count; i++)
                    {
                        var item = parentField.subFieldList[i];

                        if (lenMax_fieldName < item.len_fieldName)
                        {
                            lenMax_fieldName = item.len_fieldName;
                        }
                        if (lenMax_chineseExplain < item.len_chineseExplain)
                        {
                            lenMax_chineseExplain = item.len_chineseExplain;
                        }
                        if (lenMax_chineseName < item.len_chineseName)
                        {
                            lenMax_chineseName = item.len_chineseName;
                        }

                        if (lenMax_typeName < item.len_typeName)
                        {
                            lenMax_typeName = item.len_typeName;
                        }
                        if (lenMax_valueStr < item.len_valueStr)
                        {
                            lenMax_valueStr = item.len_valueStr;
                        }
                        if (lenMax_isRequisite < item.len_isRequisiteStr)
                        {
                            lenMax_isRequisite = item.len_isRequisiteStr;
                        }
                    }
                }



                /// <summary>
                /// fieldName最大长度
                /// </summary>
                internal int lenMax_fieldName;
                /// <summary>
                /// 示说明文字最大长度
                /// </summary>
                internal int lenMax_chineseExplain;
                /// <summary>
                /// 显示名字最大长度
                /// </summary>
                internal int lenMax_chineseName;

                /// <summary>
                /// typeName最大长度
                /// </summary>
                internal int lenMax_typeName;
                /// <summary>
                /// valueStr最大长度
                /// </summary>
                internal int lenMax_valueStr;
                /// <summary>
                /// 是否是必填字段
                /// </summary>
                internal int lenMax_isRequisite;
            }

            /// <summary>
            /// 协议字段在 html上的显示数据
            /// </summary>
            public class WeFieldCardData
            {
                /// <summary>
                /// 数据
                /// </summary>
                public WeDataCardData parent;

                /// <summary>
                /// Row this one is nested under; null only for the header row. Depth and connector
                /// lines are derived from it.
                /// </summary>
                public WeFieldCardData parentField;

                /// <summary>
                /// 子类
                /// </summary>
                internal List<WeFieldCardData> subFieldList = new List<WeFieldCardData>();
                /// <summary>
                /// 类型名字
                /// </summary>
                public string typeName;
                /// <summary>
                /// 字段名字
                /// </summary>
                public string o_fieldName;
                /// <summary>
                /// 值字符串
                /// </summary>
                public string valueStr;
                /// <summary>
                /// 中文说明
                /// </summary>
                public string o_chineseExplain;
                /// <summary>
                /// 显示的中文名字
                /// </summary>
                public string o_chineseName;
                /// <summary>
                /// 是否必填
                /// </summary>
                public string isRequisiteStr;

                /// <summary>
                /// 颜色字符串
                /// </summary>
                public string colorStr;
                /// <summary>
                /// 是否是必填字段
                /// </summary>
                public bool isRequisite;
                /// <summary>
                /// 子类型
                /// </summary>
                public EBaseType eFieldSubType;
                /// <summary>
                /// 子类型
                /// </summary>
                public Type o_fieldSubType;
                /// <summary>
                /// 我的index
                /// </summary>
                public int index;
                /// <summary>
                /// 我的偏移X深度
                /// </summary>
                public int offectXDepth;
                /// <summary>
                /// 协议字段
                /// </summary>
                public WeField field;
                /// <summary>
                /// 字段信息
                /// </summary>
                public AField aField;

                /// <summary>
                /// Colour of the connector lines drawn between parent and child rows.
                /// </summary>
                private string lineColorStr = "#223366";
                /// <summary>
                /// Shared across all rows and loaded once, on the first Init2 call.
                /// </summary>
                static Font font;

                /// <summary>
                /// Horizontal indent per nesting level, in the same units as card positions.
                /// </summary>
                private const int card_subWithOffect = 60;
                /// <summary>
                /// Row height; it is also the padding added to every measured text width and the
                /// extra left offset of each row.
                /// </summary>
                private const int card_high = 20;
                /// <summary>
                /// Offset that places connector lines partway into a row rather than at its edge.
                /// </summary>
                private const int card_highR = 10;

                /// <summary>
                /// fieldName长度
                /// </summary>
                public int len_fieldName;
                /// <summary>
                /// 示说明文字长度
                /// </summary>
                public int len_chineseExplain;
                /// <summary>
                /// 显示名字长度
                /// </summary>
                public int len_chineseName;

                /// <summary>
                /// typeName长度
                /// </summary>
                public int len_typeName;
                /// <summary>
                /// valueStr长度
                /// </summary>
                public int len_valueStr;
                /// <summary>
                /// 是否是必填字段长度
                /// </summary>
                public int len_isRequisiteStr;

                /// <summary>
                /// 会默认把 parent fieldName、 chineseExplain 数据拷贝到此
                /// </summary>
                internal int lenMax_fieldName
                {
                    get
                    {
                        if (parent != null)
                        { return parent.lenMax_fieldName; }
                        return len_fieldName;
                    }
                }
                internal int lenMax_chineseExplain
                {
                    get
                    {
                        if (parent != null)
                        { return parent.lenMax_chineseExplain; }
                        return len_chineseExplain;
                    }
                }
                internal int lenMax_chineseName
                {
                    get
                    {
                        if (parent != null)
                        { return parent.lenMax_chineseName; }
                        return len_chineseName;
                    }
                }

                /// <summary>
                /// 会默认把 parent typeName 、 valueStr 数据拷贝到此
                /// </summary>
                internal int lenMax_typeName
                {
                    get
                    {
                        if (parent != null)
                        { return parent.lenMax_typeName; }
                        return len_typeName;
                    }
                }
                internal int lenMax_valueStr
                {
                    get
                    {
                        if (parent != null)
                        { return parent.lenMax_valueStr; }
                        return len_valueStr;
                    }
                }
                internal int lenMax_isRequisite
                {
                    get
                    {
                        if (parent != null)
                        { return parent.lenMax_isRequisite; }
                        return len_isRequisiteStr;
                    }
                }
                /// <summary>
                /// Fills the row from a protocol field: default value text, names, explain text,
                /// required flag and colour, and a type name adjusted per field kind. It then
                /// measures and registers the row via Init2.
                /// </summary>
                public WeFieldCardData Init(List<WeFieldCardData> _totalFieldList, WeDataCardData parent, WeFieldCardData parentField, WeField field)
                {
                    this.parent = parent;
                    this.parentField = parentField;

                    this.field = field;

                    var af = field.aField;

                    {
                        aField = field.aField;
                        // A null value shows as an empty value card.
                        valueStr = field.value == null ? "" : field.value.ToString();
                        o_fieldName = aField.fieldName;
                        o_chineseExplain = aField.explain;
                        o_chineseName = aField.chineseName;

                        eFieldSubType = aField.efieldSubType;
                        o_fieldSubType = aField.fieldSubType;
                        // Full C# type name, shortened below for container and object kinds.
                        typeName = CBaseType.GetCSClassName(aField.fieldType);

                        // Requisite rows get a distinct colour from optional ones, and the
                        // required text differs too.
                        isRequisite = aField.eFieldWeType == EFieldWeType.Requisite;

                        isRequisiteStr = isRequisite == true ? "必填" : "可省略";
                        colorStr = isRequisite == true ? "#9999ff" : "#eeeeee";

                        switch (af.efieldType)
                        {
                            case EBaseType.Boolean:
                                this.valueStr = this.valueStr.ToLower();
                                break;

                            case EBaseType.Enum:
                                // Enums are shown as int to match the numeric values in the sample
                                // JSON.
                                this.typeName = "int";
                                break;

                            case EBaseType.ArrList:
                                this.typeName = FixTypeName(this.typeName);
                                break;

                            case EBaseType.ArrArr:
                                this.typeName = FixTypeName(this.typeName);
                                break;

                            case EBaseType.WeProtoObj:
                                this.typeName = FixTypeName(this.typeName);
                                break;

                            case EBaseType.WeProtoObj_Generic:
                                // Nested generic objects show an object marker in place of a
                                // value, because their fields appear as child rows.
                                this.typeName = FixTypeName(this.typeName) + "对象";
                                this.valueStr = "对象";
                                break;

                            case EBaseType.TypeObj:
                                this.typeName = FixTypeName(this.typeName);
                                // TypeObj fields show a custom-value marker instead of a value.
                                this.valueStr = "自定义";
                                break;

                            case EBaseType.Enum2:
                                this.typeName = FixTypeName(this.typeName);
                                break;
                        }

                        Init2(_totalFieldList);

                        return this;
                    }
                }

                /// <summary>
                /// Keeps the text from the last dot onward, the dot included; for example "A.B.C"
                /// becomes ".C". A name with no dot, or with its only dot first, is returned
                /// unchanged.
                /// </summary>
                string FixTypeName(string typeName)
                {
                    int index = typeName.LastIndexOf('.');
                    if (index > 0)
                    {
                        typeName = typeName.Substring(index);
                    }
                    return typeName;
                }

                /// <summary>
                /// Fills a row from given strings; used for the header row, which has no protocol
                /// field behind it.
                /// </summary>
                public WeFieldCardData Init(List<WeFieldCardData> _totalFieldList, WeDataCardData parent, WeFieldCardData parentField, string typeName, string o_fieldName, string valueStr, string o_chineseExplain, string o_chineseName, string isRequisiteStr, string colorStr, EBaseType eFieldSubType, Type o_fieldSubType)
                {
                    this.parent = parent;
                    this.parentField = parentField;

                    this.typeName = typeName;
                    this.o_fieldName = o_fieldName;
                    this.valueStr = valueStr;

                    this.o_chineseExplain = o_chineseExplain;
                    this.o_chineseName = o_chineseName;

                    this.isRequisiteStr = isRequisiteStr;
                    this.colorStr = colorStr;

                    this.eFieldSubType = eFieldSubType;
                    this.o_fieldSubType = o_fieldSubType;

                    Init2(_totalFieldList);
                    return this;
                }

                /// <summary>
                /// Measures every displayed string, assigns the row's index, depth and position,
                /// and links it into its parent and into the shared list. If the row's element type
                /// is a generic protocol object, it then creates that object's rows as its
                /// children.
                /// </summary>
                void Init2(List<WeFieldCardData> _totalFieldList)
                {
                    if (font == null)
                    {
                        font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
                    }
                    var offect = card_high;
                    // Each width is the text measured in the Arial font at size 15, plus the row
                    // height as padding.
                    this.len_fieldName = offect + CText.GetTextStringLength(font, 15, FontStyle.Normal, this.o_fieldName);
                    this.len_chineseExplain = offect + CText.GetTextStringLength(font, 15, FontStyle.Normal, this.o_chineseExplain);
                    this.len_chineseName = offect + CText.GetTextStringLength(font, 15, FontStyle.Normal, this.o_chineseName);

                    this.len_typeName = offect + CText.GetTextStringLength(font, 15, FontStyle.Normal, this.typeName);
                    this.len_valueStr = offect + CText.GetTextStringLength(font, 15, FontStyle.Normal, this.valueStr);
                    this.len_isRequisiteStr = offect + CText.GetTextStringLength(font, 15, FontStyle.Normal, this.isRequisiteStr);

                    // Read before this row is added, so the index equals the row's position in the
                    // list.
                    this.index = _totalFieldList.Count;

                    {
                        if (parentField != null)
                        {
                            // Depth is one more than the parent's; the header stays at 0. A depth
                            // of 2 gives an x offset of 2*60 = 120, and index 5 gives a y offset
                            // of 5*20 = 100.
                            this.offectXDepth = parentField.offectXDepth + 1;
                        }
                        this._startOffectX = this.offectXDepth * card_subWithOffect;
                        this._offectY = index * card_high;
                    }

                    // Added to the parent's children before the shared list, and both happen
                    // before any child rows are created, so children always follow their parent in
                    // table order.
                    if (parentField != null)
                    {
                        parentField.subFieldList.Add(this);
                    }
                    _totalFieldList.Add(this);

                    // Tested on the element type, so these child rows describe the element object
                    // of a list field.
                    if (eFieldSubType == EBaseType.WeProtoObj_Generic)
                    {
                        var type = o_fieldSubType;
                        var weProto_2 = WeProto.GetNewObj(type);
                        if (weProto_2 != null)
                        {
                            // The new card data is not kept; its rows live on in the shared list
                            // and in this row's subFieldList.
                            var data_2 = new WeDataCardData().Init(_totalFieldList, weProto_2, this);
                        }
                        else
                        {
                            // An element type that yields no instance is logged with its full
                            // name, and the row simply has no children.
                            var s = "错误....." + type.FullName;
                            CLog.Ee(_tag, s);
                        }
                    }
                }
                /// <summary>
                /// Offsets relative to the table origin, set in Init2 from depth and index.
                /// </summary>
                internal float _startOffectX;
                internal float _offectY;
                /// <summary>
                /// 生成Dom卡片
                /// </summary>
                /// <param name="ssb"></param>
                /// <param name="startOffectPos"></param>
                public void DarwToHtml(Vector2 startOffectPos, StringBuilder ssb, string spaceStr)
                {
                    ssb.Append("\n");
                    // Writes a script comment that records the row's index, depth and offsets, to
                    // make the generated output easier to trace.
                    ssb.Append(string.Format("{0}//index={1}/offectXDepth={2}....startOffectPos={3}....._offectY={4}\n",
                        spaceStr,
                        this.index,
                        this.offectXDepth,
                        startOffectPos, this._offectY));

                    // For example, depth 1 at index 3 with origin (30, 350) starts at x = 30 + 60
                    // + 20 = 110, y = 350 + 60 = 410.
                    float x = startOffectPos.x + this._startOffectX + card_high;
                    float y = startOffectPos.y + this._offectY;

                    var repOffect = 0;

                    ssb.Append(string.Format("{0}CreateCard('{1}', {2}, {3}, {4}, \"{5}\", m_parentDiv);\n",
                        spaceStr,
                        this.typeName,
                        x, y,
                        this.lenMax_typeName,
                        this.colorStr));
                    // Each card advances x by its column's width, so columns line up across all
                    // rows of one object.
                    x += this.lenMax_typeName + repOffect;

                    //fieldName
                    ssb.Append(string.Format("{0}CreateCard('{1}', {2},  {3}, {4},\"{5}\", m_parentDiv);\n",
                            spaceStr,
                            this.o_fieldName,
                            x, y,
                            this.lenMax_fieldName,
                            colorStr));
                    x += this.lenMax_fieldName + repOffect;

                    //value
                    ssb.Append(string.Format("{0}CreateCard('={1}', {2},   {3},{4}, \"{5}\",m_parentDiv);\n",
                        spaceStr,
                        this.valueStr,
                        x, y,
                        this.lenMax_valueStr,
                        colorStr));
                    x += this.lenMax_valueStr + repOffect;

                    ssb.Append(string.Format("{0}CreateCard('{1}', {2},  {3}, {4},\"{5}\", m_parentDiv);\n",
                        spaceStr,
                        this.o_chineseName,
                        x, y,
                        this.lenMax_chineseName,
                        colorStr));
                    x += this.lenMax_chineseName + repOffect;


                    {
                        ssb.Append(string.Format("{0}CreateCard('{1}', {2},  {3}, {4},\"{5}\", m_parentDiv);\n",
                            spaceStr,
                            this.isRequisiteStr,
                            x, y,
                            this.lenMax_isRequisite,
                            colorStr));
                        x += this.lenMax_isRequisite + repOffect;

                    }

                    ssb.Append(string.Format("{0}CreateCard('{1}', {2},  {3}, {4},\"{5}\", m_parentDiv);\n",
                        spaceStr,
                        this.o_chineseExplain,
                        x, y,
                        this.lenMax_chineseExplain,
                        colorStr));

                    if (this.subFieldList.Count > 0)
                    {
                        var item = this.subFieldList[this.subFieldList.Count - 1];
                        float x2 = startOffectPos.x + this._startOffectX + card_high + card_highR;
                        float y2 = startOffectPos.y + this._offectY - card_highR;

                        float w2 = 2;
                        float h2 = item._offectY - this._offectY;

                        ssb.Append(string.Format("{0}_CreateLine( {1},  {2}, {3},\"{4}\", \"{5}\", m_parentDiv);\n",
                                spaceStr,
                                x2, y2,
                                w2, h2,
                                this.lineColorStr));
                    }
                    // The horizontal connector starts at the parent's vertical line, (depth-1)*60
                    // + 30 from the origin, and runs 50 wide at the same height offset.
                    if (this.parentField != null)
                    {
                        float startOffectX = (this.offectXDepth - 1) * card_subWithOffect + card_high + card_highR;

                        float x2 = startOffectPos.x + startOffectX;
                        float y2 = startOffectPos.y + this._offectY - card_highR;

                        float w2 = 50;
                        float h2 = 2;

                        ssb.Append(string.Format("{0}_CreateLine( {1},  {2}, {3},\"{4}\", \"{5}\", m_parentDiv);\n",
                                spaceStr,
                                x2, y2,
                                w2, h2,
                                this.lineColorStr));
                    }
                }
            }
        }
    }


}
