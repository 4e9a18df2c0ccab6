/*
 * Reads the generated language data file and splits it into per-table dictionaries of key to text
 * for one chosen language column. The result goes to the subclass through S_LcadLanguageData.
 * Subclasses supply the file path, the storage and the apply step; S_LoadLanguage only parses.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using M3ExcelToConfig;
using UnityEngine;

namespace CCUtil
{
    /// <summary>
    /// 语言配置表的基类：Excel2LanguageEditor 生成的类继承它
    /// 数据文件 Application.dataPath/GetLanguageDataPath().txt(Excel2LanguageEditor.S_SaveTxtData 写的)：
    ///   每个表一组(sSplitGroup 分开)，组里各项 sSplitField 分开；第一项的值是表名，其后每项 "键 sSplitKey2Value 语言0 sSplitKey2Value 语言1 ..."
    /// </summary>
    public abstract class CLanguageBase
    {
        const string _tag = "CLanguageBase";

        protected abstract Dictionary<string, Dictionary<string, string>> GetDataDicDic();

        protected abstract string GetLanguageDataPath();

        protected abstract void S_LcadLanguageData(int LanguageType, Dictionary<string, Dictionary<string, string>> dataDicDic);

        public abstract void S_SettingDefaultLanguage(Transform root);

        /// <summary>
        /// 读数据文件里第 languageType 种语言(表格里键后面的第 languageType 列，从0起)：表名 → (键 → 文字)
        /// </summary>
        public void S_LoadLanguage(int languageType)
        {
            string text = CFile.ReadAllText(Application.dataPath + "/" + GetLanguageDataPath() + ".txt", _tag);
            if (text == null)
            {
                return;
            }
            var dataDicDic = new Dictionary<string, Dictionary<string, string>>();
            foreach (string group in text.Split(new[] { Excel2LanguageEditor.sSplitGroup }, StringSplitOptions.None))
            {
                string[] fieldArr = group.Split(new[] { Excel2LanguageEditor.sSplitField }, StringSplitOptions.None);
                var dataDic = new Dictionary<string, string>();
                // The table name is the part after the first key/value separator in the group's
                // first field, so a group with a repeated name replaces the earlier table.
                dataDicDic[Split(fieldArr[0])[1]] = dataDic;
                for (int i = 1; i < fieldArr.Length; i++)
                {
                    string[] kv = Split(fieldArr[i]);
                    // Column languageType + 1 holds the text because column 0 is the key. For
                    // languageType 1 and a field split into three parts, kv[2] is used; a row with
                    // only two parts gets an empty string. A repeated key keeps the last row.
                    dataDic[kv[0].Trim()] = languageType + 1 < kv.Length ? kv[languageType + 1] : "";
                }
            }
            S_LcadLanguageData(languageType, dataDicDic);
        }

        static string[] Split(string field)
        {
            return field.Split(new[] { Excel2LanguageEditor.sSplitKey2Value }, StringSplitOptions.None);
        }
    }
}
