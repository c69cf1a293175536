/*
 * Holds a fixed table of ISO 639 languages and converts between its columns; each row is an
 * English name, a three-letter code and a two-letter code. The static constructor fills the table
 * once before first use. GetLanguageList derives display names from it, and ConvertLangCode
 * searches one column and returns another. Lookups compare whole strings exactly, so the names
 * GetLanguageList offers are the keys ConvertLangCode expects, and a miss yields an empty string
 * rather than an exception.
 */
using System;
using System.Collections.Generic;

namespace MP4.tool
{
    public static class Lang
    {
        /// <summary>
        /// Rows are string[3] of name, three-letter code and two-letter code. ConvertLangCode uses
        /// its mode argument directly as the column index into a row, so the column order must not
        /// change.
        /// </summary>
        private static List<string[]> iso639;
        /// <summary>
        /// Runs once, before the first member of Lang is used. If it throws, the runtime wraps the
        /// error in TypeInitializationException and the class cannot be used afterwards.
        /// </summary>
        static Lang()
        {
            // The size must match the rows assigned below, indexes 0 to 183. An extra row without
            // raising the size throws IndexOutOfRangeException in the static constructor. A slot
            // left unassigned stays null, which would make GetLanguageList throw, and lookups that
            // reach that row would return empty.
            string[][] l = new string[184][]; 
            // Rows are ordered by name, and that order is the order GetLanguageList returns. A
            // name holding several alternatives separated by semicolons is one key as a whole:
            // ConvertLangCode("Spanish; Castilian", 2) finds es, while "Spanish" alone finds
            // nothing.
            l[0] = new string[] { "Abkhazian", "abk", "ab" };
            l[1] = new string[] { "Afar", "aar", "aa" };
            l[2] = new string[] { "Afrikaans", "afr", "af" };
            l[3] = new string[] { "Akan", "aka", "ak" };
            l[4] = new string[] { "Albanian", "sqi", "sq" };
            l[5] = new string[] { "Amharic", "amh", "am" };
            l[6] = new string[] { "Arabic", "ara", "ar" };
            l[7] = new string[] { "Aragonese", "arg", "an" };
            l[8] = new string[] { "Armenian", "hye", "hy" };
            l[9] = new string[] { "Assamese", "asm", "as" };
            l[10] = new string[] { "Avaric", "ava", "av" };
            l[11] = new string[] { "Avestan", "ave", "ae" };
            l[12] = new string[] { "Aymara", "aym", "ay" };
            l[13] = new string[] { "Azerbaijani", "aze", "az" };
            l[14] = new string[] { "Bambara", "bam", "bm" };
            l[15] = new string[] { "Bashkir", "bak", "ba" };
            l[16] = new string[] { "Basque", "eus", "eu" };
            l[17] = new string[] { "Belarusian", "bel", "be" };
            l[18] = new string[] { "Bengali", "ben", "bn" };
            l[19] = new string[] { "Bihari languages", "bih", "bh" };
            l[20] = new string[] { "Bislama", "bis", "bi" };
            // Inverted names such as this one sort under their first word. They must be passed
            // exactly in this form, comma and all, to look up nob or nb.
            l[21] = new string[] { "Bokmal, Norwegian; Norwegian Bokmal", "nob", "nb" };
            l[22] = new string[] { "Bosnian", "bos", "bs" };
            l[23] = new string[] { "Breton", "bre", "br" };
            l[24] = new string[] { "Bulgarian", "bul", "bg" };
            l[25] = new string[] { "Burmese", "mya", "my" };
            l[26] = new string[] { "Catalan; Valencian", "cat", "ca" };
            l[27] = new string[] { "Central Khmer", "khm", "km" };
            l[28] = new string[] { "Chamorro", "cha", "ch" };
            l[29] = new string[] { "Chechen", "che", "ce" };
            l[30] = new string[] { "Chichewa; Chewa; Nyanja", "nya", "ny" };
            l[31] = new string[] { "Chinese", "zho", "zh" };
            l[32] = new string[] { "Church Slavic; Old Slavonic; Church Slavonic; Old Bulgarian; Old Church Slavonic", "chu", "cu" };
            l[33] = new string[] { "Chuvash", "chv", "cv" };
            l[34] = new string[] { "Cornish", "cor", "kw" };
            l[35] = new string[] { "Corsican", "cos", "co" };
            l[36] = new string[] { "Cree", "cre", "cr" };
            l[37] = new string[] { "Croatian", "hrv", "hr" };
            l[38] = new string[] { "Czech", "ces", "cs" };
            l[39] = new string[] { "Danish", "dan", "da" };
            l[40] = new string[] { "Divehi; Dhivehi; Maldivian", "div", "dv" };
            l[41] = new string[] { "Dutch; Flemish", "nld", "nl" };
            l[42] = new string[] { "Dzongkha", "dzo", "dz" };
            l[43] = new string[] { "English", "eng", "en" };
            l[44] = new string[] { "Esperanto", "epo", "eo" };
            l[45] = new string[] { "Estonian", "est", "et" };
            l[46] = new string[] { "Ewe", "ewe", "ee" };
            l[47] = new string[] { "Faroese", "fao", "fo" };
            l[48] = new string[] { "Fijian", "fij", "fj" };
            l[49] = new string[] { "Finnish", "fin", "fi" };
            l[50] = new string[] { "French", "fra", "fr" };
            l[51] = new string[] { "Fulah", "ful", "ff" };
            l[52] = new string[] { "Gaelic; Scottish Gaelic", "gla", "gd" };
            l[53] = new string[] { "Galician", "glg", "gl" };
            l[54] = new string[] { "Ganda", "lug", "lg" };
            l[55] = new string[] { "Georgian", "kat", "ka" };
            l[56] = new string[] { "German", "deu", "de" };
            // This exact string, with its comma and parentheses, also appears in the often-used
            // list of GetLanguageList. Editing one without the other breaks name lookups for that
            // entry.
            l[57] = new string[] { "Greek, Modern (1453)", "ell", "el" };
            l[58] = new string[] { "Guarani", "grn", "gn" };
            l[59] = new string[] { "Gujarati", "guj", "gu" };
            l[60] = new string[] { "Haitian; Haitian Creole", "hat", "ht" };
            l[61] = new string[] { "Hausa", "hau", "ha" };
            l[62] = new string[] { "Hebrew", "heb", "he" };
            l[63] = new string[] { "Herero", "her", "hz" };
            l[64] = new string[] { "Hindi", "hin", "hi" };
            l[65] = new string[] { "HiriMotu", "hmo", "ho" };
            l[66] = new string[] { "Hungarian", "hun", "hu" };
            l[67] = new string[] { "Icelandic", "isl", "is" };
            l[68] = new string[] { "Ido", "ido", "io" };
            l[69] = new string[] { "Igbo", "ibo", "ig" };
            l[70] = new string[] { "Indonesian", "ind", "id" };
            l[71] = new string[] { "Interlingua (International Auxiliary Language Association)", "ina", "ia" };
            l[72] = new string[] { "Interlingue; Occidental", "ile", "ie" };
            l[73] = new string[] { "Inuktitut", "iku", "iu" };
            l[74] = new string[] { "Inupiaq", "ipk", "ik" };
            l[75] = new string[] { "Irish", "gle", "ga" };
            l[76] = new string[] { "Italian", "ita", "it" };
            l[77] = new string[] { "Japanese", "jpn", "ja" };
            l[78] = new string[] { "Javanese", "jav", "jv" };
            l[79] = new string[] { "Kalaallisut; Greenlandic", "kal", "kl" };
            l[80] = new string[] { "Kannada", "kan", "kn" };
            l[81] = new string[] { "Kanuri", "kau", "kr" };
            l[82] = new string[] { "Kashmiri", "kas", "ks" };
            l[83] = new string[] { "Kazakh", "kaz", "kk" };
            l[84] = new string[] { "Kikuyu; Gikuyu", "kik", "ki" };
            l[85] = new string[] { "Kinyarwanda", "kin", "rw" };
            l[86] = new string[] { "Kirghiz; Kyrgyz", "kir", "ky" };
            l[87] = new string[] { "Komi", "kom", "kv" };
            l[88] = new string[] { "Kongo", "kon", "kg" };
            l[89] = new string[] { "Korean", "kor", "ko" };
            l[90] = new string[] { "Kuanyama; Kwanyama", "kua", "kj" };
            l[91] = new string[] { "Kurdish", "kur", "ku" };
            l[92] = new string[] { "Lao", "lao", "lo" };
            l[93] = new string[] { "Latin", "lat", "la" };
            l[94] = new string[] { "Latvian", "lav", "lv" };
            l[95] = new string[] { "Limburgan; Limburger; Limburgish", "lim", "li" };
            l[96] = new string[] { "Lingala", "lin", "ln" };
            l[97] = new string[] { "Lithuanian", "lit", "lt" };
            l[98] = new string[] { "Luba (Katanga)", "lub", "lu" };
            l[99] = new string[] { "Luxembourgish; Letzeburgesch", "ltz", "lb" };
            l[100] = new string[] { "Macedonian", "mkd", "mk" };
            l[101] = new string[] { "Malagasy", "mlg", "mg" };
            l[102] = new string[] { "Malay", "msa", "ms" };
            l[103] = new string[] { "Malayalam", "mal", "ml" };
            l[104] = new string[] { "Maltese", "mlt", "mt" };
            l[105] = new string[] { "Manx", "glv", "gv" };
            l[106] = new string[] { "Maori", "mri", "mi" };
            l[107] = new string[] { "Marathi", "mar", "mr" };
            l[108] = new string[] { "Marshallese", "mah", "mh" };
            l[109] = new string[] { "Mongolian", "mon", "mn" };
            l[110] = new string[] { "Nauru", "nau", "na" };
            l[111] = new string[] { "Navajo; Navaho", "nav", "nv" };
            l[112] = new string[] { "Ndebele, North; North Ndebele", "nde", "nd" };
            l[113] = new string[] { "Ndebele, South; South Ndebele", "nbl", "nr" };
            l[114] = new string[] { "Ndonga", "ndo", "ng" };
            l[115] = new string[] { "Nepali", "nep", "ne" };
            l[116] = new string[] { "Northern Sami", "sme", "se" };
            // Norwegian has its own codes nor and no beside the Bokmal and Nynorsk rows, so
            // ConvertLangCode("no", 0) returns this generic name rather than either variant.
            l[117] = new string[] { "Norwegian", "nor", "no" };
            l[118] = new string[] { "Norwegian Nynorsk; Nynorsk, Norwegian", "nno", "nn" };
            l[119] = new string[] { "Occitan (post 1500)", "oci", "oc" };
            l[120] = new string[] { "Ojibwa", "oji", "oj" };
            l[121] = new string[] { "Oriya", "ori", "or" };
            l[122] = new string[] { "Oromo", "orm", "om" };
            l[123] = new string[] { "Ossetian; Ossetic", "oss", "os" };
            l[124] = new string[] { "Pali", "pli", "pi" };
            l[125] = new string[] { "Panjabi; Punjabi", "pan", "pa" };
            l[126] = new string[] { "Persian", "fas", "fa" };
            l[127] = new string[] { "Polish", "pol", "pl" };
            l[128] = new string[] { "Portuguese", "por", "pt" };
            l[129] = new string[] { "Pushto;Pashto", "pus", "ps" };
            l[130] = new string[] { "Quechua", "que", "qu" };
            l[131] = new string[] { "Romanian; Moldavian; Moldovan", "ron", "ro" };
            l[132] = new string[] { "Romansh", "roh", "rm" };
            l[133] = new string[] { "Rundi", "run", "rn" };
            l[134] = new string[] { "Russian", "rus", "ru" };
            l[135] = new string[] { "Samoan", "smo", "sm" };
            l[136] = new string[] { "Sango", "sag", "sg" };
            l[137] = new string[] { "Sanskrit", "san", "sa" };
            l[138] = new string[] { "Sardinian", "srd", "sc" };
            l[139] = new string[] { "Serbian", "srp", "sr" };
            l[140] = new string[] { "Shona", "sna", "sn" };
            l[141] = new string[] { "Sichuan Yi; Nuosu", "iii", "ii" };
            l[142] = new string[] { "Sindhi", "snd", "sd" };
            l[143] = new string[] { "Sinhala; Sinhalese", "sin", "si" };
            l[144] = new string[] { "Slovak", "slk", "sk" };
            l[145] = new string[] { "Slovenian", "slv", "sl" };
            l[146] = new string[] { "Somali", "som", "so" };
            l[147] = new string[] { "Sotho, Southern", "sot", "st" };
            l[148] = new string[] { "Spanish; Castilian", "spa", "es" };
            l[149] = new string[] { "Sundanese", "sun", "su" };
            l[150] = new string[] { "Swahili", "swa", "sw" };
            l[151] = new string[] { "Swati", "ssw", "ss" };
            l[152] = new string[] { "Swedish", "swe", "sv" };
            l[153] = new string[] { "Tagalog", "tgl", "tl" };
            l[154] = new string[] { "Tahitian", "tah", "ty" };
            l[155] = new string[] { "Tajik", "tgk", "tg" };
            l[156] = new string[] { "Tamil", "tam", "ta" };
            l[157] = new string[] { "Tatar", "tat", "tt" };
            l[158] = new string[] { "Telugu", "tel", "te" };
            l[159] = new string[] { "Thai", "tha", "th" };
            l[160] = new string[] { "Tibetan", "bod", "bo" };
            l[161] = new string[] { "Tigrinya", "tir", "ti" };
            l[162] = new string[] { "Tonga (TongaIslands)", "ton", "to" };
            l[163] = new string[] { "Tsonga", "tso", "ts" };
            l[164] = new string[] { "Tswana", "tsn", "tn" };
            l[165] = new string[] { "Turkish", "tur", "tr" };
            l[166] = new string[] { "Turkmen", "tuk", "tk" };
            l[167] = new string[] { "Twi", "twi", "tw" };
            l[168] = new string[] { "Uighur; Uyghur", "uig", "ug" };
            l[169] = new string[] { "Ukrainian", "ukr", "uk" };
            l[170] = new string[] { "Urdu", "urd", "ur" };
            l[171] = new string[] { "Uzbek", "uzb", "uz" };
            l[172] = new string[] { "Venda", "ven", "ve" };
            l[173] = new string[] { "Vietnamese", "vie", "vi" };
            l[174] = new string[] { "Volapuk", "vol", "vo" };
            l[175] = new string[] { "Walloon", "wln", "wa" };
            l[176] = new string[] { "Welsh", "cym", "cy" };
            l[177] = new string[] { "Western Frisian", "fry", "fy" };
            l[178] = new string[] { "Wolof", "wol", "wo" };
            l[179] = new string[] { "Xhosa", "xho", "xh" };
            l[180] = new string[] { "Yiddish", "yid", "yi" };
            l[181] = new string[] { "Yoruba", "yor", "yo" };
            l[182] = new string[] { "Zhuang; Chuang", "zha", "za" };
            l[183] = new string[] { "Zulu", "zul", "zu" };

            // The array is wrapped in a list so FindIndex and ConvertAll can search and project
            // it; nothing here changes it afterwards.
            iso639 = new List<string[]>(l);
            
        }

        /// <summary>
        /// Returns the name column as a new array. With addOftenUsed, 16 frequent names and a
        /// dashed separator are put in front, so the result has 184 + 17 = 201 entries. Those 16
        /// names then appear twice, once at the top and once in their alphabetical place.
        /// </summary>
        public static string[] GetLanguageList(bool addOftenUsed)
        {
            // ConvertAll builds a separate list of names, so the InsertRange below never alters
            // the shared table.
            List<string> l = new List<string>(iso639.ConvertAll(s => s[0]));
            if (addOftenUsed)
            {
                // Each name here matches a column-0 string exactly, so it converts like its copy
                // below. The separator matches no row, and ConvertLangCode returns an empty string
                // for it.
                l.InsertRange(0, new string[] { "Chinese", "Danish", "Dutch; Flemish", "English", "Finnish", "French", "German", "Greek, Modern (1453)", "Italian", "Japanese", "Norwegian", "Portuguese", "Russian", "Spanish; Castilian", "Swedish", "Turkish", "--------------------"});
                return l.ToArray();
            }
            else
                return l.ToArray();
        }

        /// <summary>
        /// mode picks the column returned: 0 turns a code into a name, while 1 and 2 turn a name
        /// into its three- or two-letter code. Traced: ("de", 0) has length 2, so column 2 is
        /// searched and German is returned; ("deu", 0) searches column 1 and also gives German;
        /// ("German", 1) gives deu and ("German", 2) gives de.
        /// </summary>
        public static string ConvertLangCode(string lang, int mode)
        {
            // Every failure is reported as an empty string. An unmatched key makes FindIndex
            // return -1, and the list indexer then throws ArgumentOutOfRangeException. A null lang
            // throws NullReferenceException in mode 0, and any other mode throws directly.
            try
            {
                // Only mode 0 looks at the input's length, because codes come in two sizes while
                // names are always matched in column 0.
                if (mode == 0)
                {
                    // Length alone chooses the column: anything not two characters long is
                    // searched among three-letter codes. So a name passed with mode 0, or a code
                    // in another case such as DE, matches nothing and yields an empty string.
                    if (lang.Length == 2)
                        return iso639[iso639.FindIndex(s => s[2] == lang)][mode];
                    else
                        return iso639[iso639.FindIndex(s => s[1] == lang)][mode];
                }
                else if (mode == 1 || mode == 2)
                    return iso639[iso639.FindIndex(s => s[0] == lang)][mode];
                else 
                    throw new Exception();
            }
            catch (Exception)
            {
                // Callers must test for an empty string, since no exception escapes this method.
                return string.Empty;
            }
        }
    }
}
