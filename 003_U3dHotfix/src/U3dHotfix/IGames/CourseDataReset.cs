/*
 * Converts course interaction JSON that is flagged as the new data structure into the nested
 * manager layout. JsonReset checks the flag, data_structure unwraps an optional "data" wrapper,
 * and GetIGameManage copies the course-level fields and rebuilds each module. For every module,
 * JSMaterialMap.ParseMaterial uses JSMaterial.Parse to group the "materials" array by type and
 * second_type, then writes tip and help fields back into the module node. GetIGameManage then
 * looks up materials by those two keys to fill type-specific fields, and it recurses for nested
 * manager modules. Both the input and the converted result are written as indented JSON files
 * under APIRequest.httpResqDataDir.
 */
using CSimpleJSON;
using CSUtils;
using System.Collections.Generic;
using U3dUtils;

namespace U3dHotfix.IGames
{
    //旧数据的互动数据构造成新的互动数据
    public class CourseDataReset
    {
        private const string _tag = "CourseDataReset";
        /// <summary>
        /// The flag may sit on the root or under "data", and either place routes to data_structure.
        /// Old-format JSON whose text has no "interact_materials" is returned unchanged. Old-format
        /// JSON that does contain it reaches the final return and yields null.
        /// </summary>
        public static JSONNode JsonReset(JSONNode jsonNode)
        {
            // Every call overwrites this file with the indented input, before any format check is
            // made.
            string sss = APIRequest.httpResqDataDir + "/0.igPlay/___igPlay.json";
            CFile.WriteAllText(sss, jsonNode.ToString("  "), "");
            if (jsonNode["is_new_data_structure"].AsInt == 1 || jsonNode["data"]["is_new_data_structure"].AsInt == 1)
            {
               return data_structure(jsonNode);
            }
            else
            {
                // The check is a substring match on the text from AsStr, so the word counts
                // wherever it appears in that text.
                string editJson = jsonNode.AsStr;
                if (!editJson.Contains("interact_materials"))
                {
                    //没有互动素材
                    return jsonNode;
                }
            }
            return null;
        }

        /// <summary>
        /// This is a two-level lookup of one module's materials, with material type as the outer
        /// key and second_type as the inner key. isEmpty tells callers whether the module had any
        /// materials at all.
        /// </summary>
        class JSMaterialMap
        {
            public bool isEmpty = false;

            Dictionary<int, Dictionary<int, JSMaterial>> type_reminder_jsMatDic;

            /// <summary>
            /// The map starts as empty and returns early when "materials" is missing or has no
            /// entries, leaving the module untouched. Otherwise it indexes the materials and writes
            /// selected values into the module node itself, so callers then find tipsText_start,
            /// tipsText, tipsMp3Url_start and helpVideo_url on that node.
            /// </summary>
            public static JSMaterialMap ParseMaterial(JSONNode iGameData)
            {
                var v = new JSMaterialMap();
                v.isEmpty = true;
                var materials = iGameData["materials"].AsArray;
                if (materials == null || materials.Count == 0)
                {
                    return v;
                }

                var dic = JSMaterial.Parse(materials);
                v.isEmpty = false;
                v.type_reminder_jsMatDic = dic;
                var temp = v.Get(MType.e4_text, RTType.e0_start);
                // Get never returns null. An unmatched lookup yields a fresh JSMaterial whose
                // JsonNode is an empty JSONObject, so these guards pass even when no such material
                // exists, and the field is then read from an empty object.
                if (temp != null && temp.JsonNode != null)
                {                    
                    //开始答题，推荐弹框提示
                    iGameData["tipsText_start"] = temp.JsonNode["reminder_txt"].AsStr;
                    iGameData["tipsText_startTime"] = temp.JsonNode["reminder_time"].AsDouble;
                }
                temp = v.Get(MType.e4_text, RTType.e4_miding);
                if (temp != null && temp.JsonNode != null)
                {
                    iGameData["tipsText"] = temp.JsonNode["title"].AsStr;
                    iGameData["tipsText_sub"] = temp.JsonNode["sub_title"].AsStr;
                }
                temp = v.Get(MType.e3_audio, RTType.e0_start);
                if (temp != null && temp.JsonNode != null)
                {
                    //开始答题，提示语提醒
                    iGameData["tipsMp3Url_start"] = temp.audio_url;
                }

                // The second type 1 here is a plain number, not one of the RTType values.
                temp = v.Get(MType.e0_video, 1);
                if (temp != null && temp.JsonNode != null)
                {
                    //新手教程视频地址
                    iGameData["helpVideo_url"] = temp.video_url;
                }
                return v;
            }
            /// <summary>
            /// Returns a new empty JSMaterial rather than null when the map is unset or either key
            /// is missing, so callers can read fields directly. The string fields of that empty
            /// material are null.
            /// </summary>
            public JSMaterial Get(int type, int secondType)
            {
                if (type_reminder_jsMatDic == null)
                {
                    return new JSMaterial();
                }
                if (type_reminder_jsMatDic.ContainsKey(type))
                {
                    if (type_reminder_jsMatDic[type].ContainsKey(secondType))
                    {
                        return type_reminder_jsMatDic[type][secondType];
                    }
                }

                return new JSMaterial();
            }
            /// <summary>
            /// This is the same lookup with the second type fixed at 0, which equals
            /// RTType.e0_start.
            /// </summary>
            public JSMaterial Get(int type)
            {
                if (type_reminder_jsMatDic == null)
                {
                    return new JSMaterial();
                }
                if (type_reminder_jsMatDic.ContainsKey(type))
                {
                    if (type_reminder_jsMatDic[type].ContainsKey(0))
                    {
                        return type_reminder_jsMatDic[type][0];
                    }
                }

                return new JSMaterial();
            }
        }

        /// <summary>
        /// Holds one material entry: the raw node plus the string fields that GetIGameManage reads.
        /// Some field names differ from their JSON keys: text comes from reminder_txt, audio_url
        /// from reminder_audio_url, and ms_bgt_url from bgt_url.
        /// </summary>
        class JSMaterial
        {
            public int type;
            public int secondType;
            public string ms_bgt_url;
            public string msStr;
            public string video_url;
            public string audio_url;
            public string image_url;
            public string text;

            public CSimpleJSON.JSONNode JsonNode = new JSONObject();
            public string diy_chord_arr;

            /// <summary>
            /// Builds a map of type to second_type to material. When two entries share both keys,
            /// the later one replaces the earlier one.
            /// </summary>
            public static Dictionary<int, Dictionary<int, JSMaterial>> Parse(JSONArray materials)
            {
                Dictionary<int, Dictionary<int, JSMaterial>> dic = new Dictionary<int, Dictionary<int, JSMaterial>>();
                for (int i = 0, len = materials.Count; i < len; i++)
                {
                    JSMaterial mat = new JSMaterial();
                    JSONNode obj = materials[i];

                    mat.JsonNode = obj;
                    mat.type = obj["type"];
                    mat.secondType = obj["second_type"];

                    mat.msStr = obj["ms"];
                    mat.ms_bgt_url = obj["bgt_url"];
                    mat.video_url = obj["video_url"];
                    mat.text = obj["reminder_txt"];
                    mat.audio_url = obj["reminder_audio_url"];
                    mat.image_url = obj["image_url"];
                    // diy_chord_arr is set only when the key exists; otherwise it stays null.
                    if(obj.ContainsKey("diy_chord_arr")) mat.diy_chord_arr = obj["diy_chord_arr"].AsStr;
                    if (!dic.ContainsKey(mat.type))
                    {
                        dic[mat.type] = new Dictionary<int, JSMaterial>();//素材类型分类
                    }
                    dic[mat.type][mat.secondType] = mat;
                }
                return dic;
            }
        }

        /// <summary>
        /// These are material type codes, matched against each material's "type".
        /// </summary>
        public class MType
        {
            public const int e0_video = 0;
            public const int e1_bgt = 1;
            public const int e2_ms = 2;
            public const int e3_audio = 3;
            public const int e4_text = 4;
            public const int e5_img = 5;
            public const int e7_choice = 7;
            public const int e8_tuner = 8;
        }
        /// <summary>
        /// These codes are matched against a material's "second_type".
        /// </summary>
        class RTType
        {
            public const int e0_start = 0;
            public const int e4_miding = -4;
            public const int e1_end = -1;
            public const int e3_longTimeNo = -3;
        }


        /// <summary>
        /// Unwraps a top-level "data" object when present, converts it, and overwrites ___game.json
        /// with the indented result before returning it.
        /// </summary>
        private static JSONNode data_structure(JSONNode jsonNode)
        {
            var data = jsonNode;
            if(data.ContainsKey("data") ){
                data = data["data"];
            }
            JSONObject igm = GetIGameManage(data);
            string temp_str = igm.ToString("  ");       
            CFile.WriteAllText(APIRequest.httpResqDataDir + "/0.igPlay/___game.json", temp_str, "");
            return igm;
        }

        /// <summary>
        /// Builds a manager object tagged with GSimple1001_InitData.TYPE_CODE from one
        /// manager-level node. It is called again for every module of that type, so nested managers
        /// come out in the same shape. Course-level keys are copied one by one, with study_status
        /// exposed as getPastState.
        /// </summary>
        private static JSONObject GetIGameManage(JSONNode data)
        {
            JSONObject igm = new JSONObject();
            igm["interact_type"] = GSimple1001_InitData.TYPE_CODE;
            igm["id"] = data["id"];
            igm["name"] = data["name"];
            igm["course_id"] = data["course_id"];
            igm["getPastState"] = data["study_status"];

            igm["unlockProgress"] = data["unlockProgress"];
            igm["full_ms"] = data["full_ms"];
            igm["is_customization"] = data["is_customization"];

            igm["score_id"] = data["score_id"];
            igm["score_lesson_id"] = data["score_lesson_id"];
            igm["score_name"] = data["score_name"];
            igm["isOverview"] = data["isOverview"];
            igm["isLevelTest"] = data["isLevelTest"];
            igm["is_buy_score"] = data["is_buy_score"];
            igm["unbuy_score_data"] = data["unbuy_score_data"];
            igm["enterType"] = data["enterType"];
            igm["module_index"] = data["module_index"];
            igm["isElectricGuitar"] = data["isElectricGuitar"];
            JSON.FieldCopyTo(data, "is_sound_calibration", igm, "isEveryDaySoundCalibration");
            JSON.FieldCopyTo(data, "start_paly_index", igm, "start_paly_index");
            // modules is read as an array. Each entry is converted in turn and stored in input
            // order through _move_index_, so output positions follow input positions.
            var modules = data["modules"];
            var modulesArr = modules.AsArray;
            int len = modulesArr.Count;
            JSONArray _moduleArr_ = new JSONArray();
            int _move_index_ = 0;
            for (int i = 0; i < len; i++)
            {
                var m = modulesArr[i];
                var name = m["name"];
                var id = m["id"];
                var type = m["interact_type"].AsInt;
                // These renames and ParseMaterial's writes happen on the original module node
                // before the switch, so they apply to every type.
                m["isHasCountDown"] = m["is_has_count_down"];
                m["getPastState"] = m["study_status"];
                JSMaterialMap materialsData = JSMaterialMap.ParseMaterial(m);

                switch (type)
                {
                    // A nested manager module is replaced by a freshly built object. The
                    // isHasCountDown key written above is not copied into that object.
                    case GSimple1001_InitData.TYPE_CODE:
                        m = GetIGameManage(m);
                        break;
                    case GSimple1003_VideoPlay.typeId_1003:
                        if (!materialsData.isEmpty)
                        {
                            m["video_url"] = materialsData.Get(MType.e0_video, RTType.e0_start).video_url;
                        }
                        break;
                    case GWait1004_TunerGame.typeId_1004:
                        if (!materialsData.isEmpty)
                        {
                            // Get(type) picks the tuner material with second type 0, and its raw
                            // is_guidance and rule_arr nodes are copied across.
                            var jsMat = materialsData.Get(MType.e8_tuner);
                            m["isGuidance"] = jsMat.JsonNode["is_guidance"];
                            m["ruleArr"] = jsMat.JsonNode["rule_arr"];
                        }
                        break;
                    case 1013:

                        if (materialsData.isEmpty)
                        {
                            break;
                        }
                        // The ms string of the start ms material is preferred. When it is null or
                        // empty, the bgt_url of the start bgt material is used instead: an empty
                        // ms with bgt_url "x" gives ms_url "x".
                        string ms_url = materialsData.Get(MType.e2_ms, RTType.e0_start).msStr;
                        if (string.IsNullOrEmpty(ms_url))
                        {
                            ms_url = materialsData.Get(MType.e1_bgt, RTType.e0_start).ms_bgt_url;
                        }
                        m["ms_url"] = ms_url;

                        var p = materialsData.Get(MType.e2_ms, RTType.e0_start).diy_chord_arr;
                        // The value is copied only when it is longer than 8 characters; shorter
                        // strings leave any existing diy_chord_arr on the module as it was.
                        if (!string.IsNullOrEmpty(p) && p.Length > 8) {
                            m["diy_chord_arr"] = p;
                        }

                        string play_url = materialsData.Get(MType.e5_img, 1).image_url;
                        m["play_url"] = play_url;
                        // A missing middle-time audio material yields a null audio_url here.
                        m["bgt_mp3_url"] = materialsData.Get(MType.e3_audio, RTType.e4_miding)?.audio_url;

                        break;
                    case 1014:
                    case 1008:
                        // Both 1008 and 1014 modules leave as 1014, while type still holds the
                        // original code and drives the mode mapping below.
                        m["interact_type"] = 1014;
                        var m2 = m as JSONObject;
                        JSONNode param=null;
                        if(m is JSONObject)
                        {
                             // m3 is built from m as it stands here, so keys added to m below
                             // (mode, showChordType, bgt_ms_url and others) are not set on m3 by
                             // this code.
                             param = JSON.Clone(m2);
                        }
                        var m3 = param;
                        if (m3 != null)
                        {
                            // In m3 the materials are blanked, and four keys are added under new
                            // names with values taken from m.
                            m3["materials"] = "";
                            m3["error_back_ratio"] = m["error_back_ratio"];
                            m3["isOpenMetronome"] = m["is_open_metronome"];
                            m3["errorCheckPosArr"] = m["error_check_pos"];
                            m3["regionRecognizeMeasureArr"] = m["recognize_config"];

                        }                        
                        // Both keys refer to the same m3 node, or both are null when m is not a
                        // JSONObject.
                        m["data_rhythmPlay"] = m3;
                        m["data_singleToneWait"] = m3;

                        JSON.FieldCopyTo(m, "show_chord_type", m, "showChordType");
                        int game_mode = m["game_mode"].AsInt;
                        m["mode"] = game_mode;
                        // For 1008, game_mode 0 or 2 becomes EHWMode.将孤立音给予正确和弦转换e4 and 1 becomes
                        // EHWMode.将正确和弦连接成小节. Any other value keeps mode equal to game_mode.
                        if (type == 1008)
                        {
                            if (game_mode == 0 || game_mode == 2)
                            {
                                m["mode"] = (int)EHWMode.将孤立音给予正确和弦转换e4;
                            }
                            else if (game_mode == 1)
                            {
                                m["mode"] = (int)EHWMode.将正确和弦连接成小节;
                            }
                        }
                        else
                        {
                        // For 1014, game_mode 4 becomes 0 and 5 becomes 1, and other values pass
                        // through unchanged.
                        if(game_mode==4)
                            {
                                m["mode"] = 0;
                            }else if(game_mode == 5)
                            {
                                m["mode"] = 1;
                            }
                        }
                        if (!materialsData.isEmpty)
                        {
                           // Unlike the 1013 case, the raw bgt_url is stored as bgt_ms_url and the
                           // ms string is stored separately, with no fallback between them.
                           m["bgt_ms_url"] = materialsData.Get(MType.e1_bgt, RTType.e0_start).ms_bgt_url;
                            m["ms_data"] = materialsData.Get(MType.e2_ms, RTType.e0_start).msStr;
                            m["bgt_mp3_url"] = materialsData.Get(MType.e3_audio,RTType.e4_miding)?.audio_url;
                        }
                        break;
                    case 1020:
                        // Each material whose interact_type is 7 becomes one question with its
                        // options, and all other materials are skipped.
                        var materials = m["materials"].AsArray;
                        var subject_data = new JSONArray();
                        for(int j = 0; j < materials.Count; j++)
                        {
                            var _mat_ = materials[j];
                            if(_mat_["interact_type"].AsInt != 7)
                            {
                                continue;
                            }
                            var option_data_arr = _mat_["option_data_arr"].AsArray;
                            var _item_ = new JSONObject();
                            _item_["type"] = _mat_["title_type"];
                            _item_["title"] = _mat_["title"];
                            _item_["pageAudio"] = _mat_["audio_url"];
                            _item_["explainAudio"] = _mat_["explain_audio"];
                            var optionDataArr = new JSONArray();
                            for (int k =0; k < option_data_arr.Count; k++)
                            {
                                var opt_dat = option_data_arr[k];
                                var _optData_ = new JSONObject();
                                // index is the option's position in option_data_arr, starting at
                                // 0.
                                _optData_["index"] = k;
                                _optData_["content"] = opt_dat["content"];
                                _optData_["img"] = opt_dat["img_url"];
                                _optData_["audio"] = opt_dat["audio_url"];
                                _optData_["isCorrect"] = opt_dat["is_correct"];
                                optionDataArr[k] = _optData_;
                            }
                            _item_["optionDataArr"] = optionDataArr;
                            subject_data[j] = _item_;
                        }
                        m["subject_data"] = subject_data;

                        break;
                }
                _moduleArr_[_move_index_++] = m;
                // Materials are cleared last, after every case has finished reading them.
                m["materials"] = "";
            }            
            igm["modules"] = _moduleArr_;
            return igm;
        }



    }
}
