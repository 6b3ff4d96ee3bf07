/*
 * Lists, as public static strings, the record keys for each data category: cars, car parts, fly
 * stunts, special stunts, road props, levels and text entries. Each value is the field name with
 * its category prefix removed, so CarParts_id110 holds "id110". The data classes take such a
 * string as their key, through a constructor or LoadFromDict and LoadFromSavedData, and prefix
 * every saved entry with it, as in "id110_price". Nothing ties a key to its category's class:
 * passing a CarParts key to a fly-stunt record compiles.
 */
namespace GameDataEditor
{
    /// <summary>
    /// The fields are static but neither const nor readonly. Any code can reassign them at runtime,
    /// and they cannot serve as constant case labels in a switch.
    /// </summary>
    public class GDEItemKeys
    {
        // CarData Keys
        public static string CarData_car1 = "car1";
        /// <summary>
        /// Ten car keys, car1 to car10. The declaration order puts car6 and car7 before car5, and
        /// car9 before car8; this has no effect because each is referenced by name.
        /// </summary>
        public static string CarData_car2 = "car2";
        public static string CarData_car3 = "car3";
        public static string CarData_car4 = "car4";
        public static string CarData_car6 = "car6";
        public static string CarData_car7 = "car7";
        public static string CarData_car5 = "car5";
        public static string CarData_car9 = "car9";
        public static string CarData_car8 = "car8";
        public static string CarData_car10 = "car10";

        // CarParts Keys
        public static string CarParts_id110 = "id110";
        /// <summary>
        /// Eighty-four part keys in four runs: 110 to 117, 150 to 157, 200 to 207 and 250 to 309.
        /// Numbers in the gaps, such as id118 or id160, have no field here.
        /// </summary>
        public static string CarParts_id111 = "id111";
        public static string CarParts_id112 = "id112";
        public static string CarParts_id113 = "id113";
        public static string CarParts_id114 = "id114";
        public static string CarParts_id115 = "id115";
        public static string CarParts_id116 = "id116";
        public static string CarParts_id117 = "id117";
        public static string CarParts_id150 = "id150";
        public static string CarParts_id151 = "id151";
        public static string CarParts_id152 = "id152";
        public static string CarParts_id153 = "id153";
        public static string CarParts_id154 = "id154";
        public static string CarParts_id155 = "id155";
        public static string CarParts_id156 = "id156";
        public static string CarParts_id157 = "id157";
        /// <summary>
        /// A key built as "id" plus 158 names no part listed; after id157 the next listed part is
        /// id200.
        /// </summary>
        public static string CarParts_id200 = "id200";
        public static string CarParts_id201 = "id201";
        public static string CarParts_id202 = "id202";
        public static string CarParts_id203 = "id203";
        public static string CarParts_id204 = "id204";
        public static string CarParts_id205 = "id205";
        public static string CarParts_id206 = "id206";
        public static string CarParts_id207 = "id207";
        /// <summary>
        /// The last run, id250 to id309, holds sixty keys, more than the three earlier runs of
        /// eight combined.
        /// </summary>
        public static string CarParts_id250 = "id250";
        public static string CarParts_id251 = "id251";
        public static string CarParts_id252 = "id252";
        public static string CarParts_id253 = "id253";
        public static string CarParts_id254 = "id254";
        public static string CarParts_id255 = "id255";
        public static string CarParts_id256 = "id256";
        public static string CarParts_id257 = "id257";
        public static string CarParts_id258 = "id258";
        public static string CarParts_id259 = "id259";
        public static string CarParts_id260 = "id260";
        public static string CarParts_id261 = "id261";
        public static string CarParts_id262 = "id262";
        public static string CarParts_id263 = "id263";
        public static string CarParts_id264 = "id264";
        public static string CarParts_id265 = "id265";
        public static string CarParts_id266 = "id266";
        public static string CarParts_id267 = "id267";
        public static string CarParts_id268 = "id268";
        public static string CarParts_id269 = "id269";
        public static string CarParts_id270 = "id270";
        public static string CarParts_id271 = "id271";
        public static string CarParts_id272 = "id272";
        public static string CarParts_id273 = "id273";
        public static string CarParts_id274 = "id274";
        public static string CarParts_id275 = "id275";
        public static string CarParts_id276 = "id276";
        public static string CarParts_id277 = "id277";
        public static string CarParts_id278 = "id278";
        public static string CarParts_id279 = "id279";
        public static string CarParts_id280 = "id280";
        public static string CarParts_id281 = "id281";
        public static string CarParts_id282 = "id282";
        public static string CarParts_id283 = "id283";
        public static string CarParts_id284 = "id284";
        public static string CarParts_id285 = "id285";
        public static string CarParts_id286 = "id286";
        public static string CarParts_id287 = "id287";
        public static string CarParts_id288 = "id288";
        public static string CarParts_id289 = "id289";
        public static string CarParts_id290 = "id290";
        public static string CarParts_id291 = "id291";
        public static string CarParts_id292 = "id292";
        public static string CarParts_id293 = "id293";
        public static string CarParts_id294 = "id294";
        public static string CarParts_id295 = "id295";
        public static string CarParts_id296 = "id296";
        public static string CarParts_id297 = "id297";
        public static string CarParts_id298 = "id298";
        public static string CarParts_id299 = "id299";
        public static string CarParts_id300 = "id300";
        public static string CarParts_id301 = "id301";
        public static string CarParts_id302 = "id302";
        public static string CarParts_id303 = "id303";
        public static string CarParts_id304 = "id304";
        public static string CarParts_id305 = "id305";
        public static string CarParts_id306 = "id306";
        public static string CarParts_id307 = "id307";
        public static string CarParts_id308 = "id308";
        /// <summary>
        /// id309 is the highest part key; a part record with this key saves entries such as
        /// "id309_price" and "id309_isunlock".
        /// </summary>
        public static string CarParts_id309 = "id309";

        // FlyStuntData Keys
        public static string FlyStuntData_id500 = "id500";
        /// <summary>
        /// Twelve fly-stunt keys, id500 to id511; a GDEFlyStuntDataData built with key "id500"
        /// stores its score under "id500_score".
        /// </summary>
        public static string FlyStuntData_id501 = "id501";
        public static string FlyStuntData_id502 = "id502";
        public static string FlyStuntData_id503 = "id503";
        public static string FlyStuntData_id504 = "id504";
        public static string FlyStuntData_id505 = "id505";
        public static string FlyStuntData_id506 = "id506";
        public static string FlyStuntData_id507 = "id507";
        public static string FlyStuntData_id508 = "id508";
        public static string FlyStuntData_id509 = "id509";
        public static string FlyStuntData_id510 = "id510";
        public static string FlyStuntData_id511 = "id511";

        // SpecialStuntData Keys
        public static string SpecialStuntData_id550 = "id550";
        /// <summary>
        /// Four special-stunt keys, id550 to id553. They share the "id" form with parts and fly
        /// stunts, but no value repeats across the three ranges, so entries prefixed with them stay
        /// distinct.
        /// </summary>
        public static string SpecialStuntData_id551 = "id551";
        public static string SpecialStuntData_id552 = "id552";
        public static string SpecialStuntData_id553 = "id553";

        // RoadProps Keys
        public static string RoadProps_star = "star";
        /// <summary>
        /// Seventeen road-prop keys named by word rather than number. Several contain an
        /// underscore, so an entry prefixed with "BrokenCar_blue" has two underscores in its name,
        /// and splitting it at the first one would not recover the key.
        /// </summary>
        public static string RoadProps_box = "box";
        public static string RoadProps_WatermelonsBox = "WatermelonsBox";
        public static string RoadProps_BrokenCar_blue = "BrokenCar_blue";
        public static string RoadProps_BrokenCar_red = "BrokenCar_red";
        public static string RoadProps_BrokenCar_white = "BrokenCar_white";
        public static string RoadProps_SeparationWall = "SeparationWall";
        public static string RoadProps_RoadCone = "RoadCone";
        public static string RoadProps_aerobat = "aerobat";
        public static string RoadProps_tyres = "tyres";
        public static string RoadProps_guidepost = "guidepost";
        public static string RoadProps_overarm = "overarm";
        public static string RoadProps_barrier = "barrier";
        public static string RoadProps_jerrican = "jerrican";
        public static string RoadProps_Crash_barrels = "Crash_barrels";
        public static string RoadProps_advertisingboard = "advertisingboard";
        public static string RoadProps_arrowboard = "arrowboard";

        // LevelData Keys
        public static string LevelData_level1 = "level1";
        /// <summary>
        /// Forty level keys, level1 to level40, with no gaps. "level1" and "level10" are different
        /// keys even though one begins with the other.
        /// </summary>
        public static string LevelData_level2 = "level2";
        public static string LevelData_level3 = "level3";
        public static string LevelData_level4 = "level4";
        public static string LevelData_level5 = "level5";
        public static string LevelData_level6 = "level6";
        public static string LevelData_level7 = "level7";
        public static string LevelData_level8 = "level8";
        public static string LevelData_level9 = "level9";
        public static string LevelData_level10 = "level10";
        public static string LevelData_level11 = "level11";
        public static string LevelData_level12 = "level12";
        public static string LevelData_level13 = "level13";
        public static string LevelData_level14 = "level14";
        public static string LevelData_level15 = "level15";
        public static string LevelData_level16 = "level16";
        public static string LevelData_level17 = "level17";
        public static string LevelData_level18 = "level18";
        public static string LevelData_level19 = "level19";
        public static string LevelData_level20 = "level20";
        public static string LevelData_level21 = "level21";
        public static string LevelData_level22 = "level22";
        public static string LevelData_level23 = "level23";
        public static string LevelData_level24 = "level24";
        public static string LevelData_level25 = "level25";
        public static string LevelData_level26 = "level26";
        public static string LevelData_level27 = "level27";
        public static string LevelData_level28 = "level28";
        public static string LevelData_level29 = "level29";
        public static string LevelData_level30 = "level30";
        public static string LevelData_level31 = "level31";
        public static string LevelData_level32 = "level32";
        public static string LevelData_level33 = "level33";
        public static string LevelData_level34 = "level34";
        public static string LevelData_level35 = "level35";
        public static string LevelData_level36 = "level36";
        public static string LevelData_level37 = "level37";
        public static string LevelData_level38 = "level38";
        public static string LevelData_level39 = "level39";
        /// <summary>
        /// level40 is the last level key; a key built as "level" plus 41 names nothing listed.
        /// </summary>
        public static string LevelData_level40 = "level40";

        // TextInfo Keys
        public static string TextInfo_t0 = "t0";
        /// <summary>
        /// Thirty-eight text keys: t0, t1, five named keys from t_Level to t_Best_Score, then t7 to
        /// t37. There is no t2 to t6; the named keys sit between t1 and t7 in the list.
        /// </summary>
        public static string TextInfo_t1 = "t1";
        /// <summary>
        /// Like some road props, the named text keys contain underscores, so an entry prefixed with
        /// "t_Level" begins "t_Level_" before the field name.
        /// </summary>
        public static string TextInfo_t_Level = "t_Level";
        public static string TextInfo_t_Require = "t_Require";
        public static string TextInfo_t_PAGE = "t_PAGE";
        public static string TextInfo_t_LevelName = "t_LevelName";
        public static string TextInfo_t_Best_Score = "t_Best_Score";
        public static string TextInfo_t7 = "t7";
        public static string TextInfo_t8 = "t8";
        public static string TextInfo_t9 = "t9";
        public static string TextInfo_t10 = "t10";
        public static string TextInfo_t11 = "t11";
        public static string TextInfo_t12 = "t12";
        public static string TextInfo_t13 = "t13";
        public static string TextInfo_t14 = "t14";
        public static string TextInfo_t15 = "t15";
        public static string TextInfo_t16 = "t16";
        public static string TextInfo_t17 = "t17";
        public static string TextInfo_t18 = "t18";
        public static string TextInfo_t19 = "t19";
        public static string TextInfo_t20 = "t20";
        public static string TextInfo_t21 = "t21";
        public static string TextInfo_t22 = "t22";
        public static string TextInfo_t23 = "t23";
        public static string TextInfo_t24 = "t24";
        public static string TextInfo_t25 = "t25";
        public static string TextInfo_t26 = "t26";
        public static string TextInfo_t27 = "t27";
        public static string TextInfo_t28 = "t28";
        public static string TextInfo_t29 = "t29";
        public static string TextInfo_t30 = "t30";
        public static string TextInfo_t31 = "t31";
        public static string TextInfo_t32 = "t32";
        public static string TextInfo_t33 = "t33";
        public static string TextInfo_t34 = "t34";
        public static string TextInfo_t35 = "t35";
        public static string TextInfo_t36 = "t36";
        public static string TextInfo_t37 = "t37";
    }
}
