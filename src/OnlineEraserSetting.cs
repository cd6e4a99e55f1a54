/*
 * Holds a fixed, static lookup table of 175 eraser entries, each pairing one image_change name
 * with an array of image names, plus a sprite array that is assigned in the Inspector. Entries are
 * addressed by array position, so the position acts as the eraser's id. For most entries the
 * number inside every name equals its index: entry 25 names Thumbnail25_c and Thumbnail25_0 to
 * Thumbnail25_3. The class performs no lookups itself. Callers read EraserTable directly through
 * the type with no instance needed, while eraserSprite belongs to whichever scene object carries
 * the component.
 */
using UnityEngine;


/// <summary>
/// A MonoBehaviour so that eraserSprite can be set on a scene object. The static table exists apart
/// from any attached instance and is built the first time the type is used.
/// </summary>
public class OnlineEraserSetting : MonoBehaviour {

    /// <summary>
    /// A value type, so reading EraserTable[i] into a local copies the two field references.
    /// Writing a field of that local leaves the table untouched, while writing
    /// EraserTable[i].image_change in place changes the table entry. default(ERASER_SETTING) has
    /// both fields null, unlike every entry in the table.
    /// </summary>
    public struct ERASER_SETTING
    {
        /// <summary>
        /// In the table this is either a name ending in _c, the same name as image_name[0] (entries
        /// 128 to 130), or string.Empty. Every entry whose value is string.Empty has exactly one
        /// image name, and every entry with a non-empty value has four.
        /// </summary>
        public string image_change;
        /// <summary>
        /// Holds either one or four names and no other count in this table, so code walking it must
        /// use Length rather than assume four. Four-name entries use suffixes _0 through _3 of the
        /// same number, except entry 2, whose four slots all hold Thumbnail2_0. The array is shared
        /// by reference, so changing one of its elements is seen by every reader of that entry.
        /// </summary>
        public string[] image_name;
        /// <summary>
        /// Stores both arguments as given, with no check or copy: a null array stays null, and the
        /// very array passed in becomes the one the table entry holds.
        /// </summary>
        public ERASER_SETTING(string image_change, string[] image_name)
        {
            this.image_change = image_change;
            this.image_name = image_name;
        }
    }

    /// <summary>
    /// Public, so Unity serializes it, and its length and contents come from the Inspector
    /// independently of the 175 entries of EraserTable.
    /// </summary>
    public Sprite[] eraserSprite;

    /// <summary>
    /// Static and built once by the type initializer, so every instance and caller shares one
    /// array, and replacing an element or an image_name slot is visible everywhere. Layout: 31
    /// entries carry four names (0 to 5, 8 to 18, 20, 22, 25 to 33, 128 to 130) and the other 144
    /// carry one. Positions 42 to 47 each name Thumbnail0_0 rather than their own number, so for
    /// them the name does not reveal the index. Inserting or removing an entry shifts every later
    /// index, so new entries go at the end.
    /// </summary>
    public static ERASER_SETTING[] EraserTable =
    {
        new ERASER_SETTING("Thumbnail0_c",new []{"Thumbnail0_0","Thumbnail0_1","Thumbnail0_2","Thumbnail0_3"}),
        new ERASER_SETTING("Thumbnail1_c",new []{"Thumbnail1_0","Thumbnail1_1","Thumbnail1_2","Thumbnail1_3"}),
        new ERASER_SETTING("Thumbnail2_c",new []{"Thumbnail2_0","Thumbnail2_0","Thumbnail2_0","Thumbnail2_0"}),
        new ERASER_SETTING("Thumbnail3_c",new []{"Thumbnail3_0","Thumbnail3_1","Thumbnail3_2","Thumbnail3_3"}),
        new ERASER_SETTING("Thumbnail4_c",new []{"Thumbnail4_0","Thumbnail4_1","Thumbnail4_2","Thumbnail4_3"}),
        new ERASER_SETTING("Thumbnail5_c",new []{"Thumbnail5_0","Thumbnail5_1","Thumbnail5_2","Thumbnail5_3"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail6_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail7_0"}),
        new ERASER_SETTING("Thumbnail8_c",new []{"Thumbnail8_0","Thumbnail8_1","Thumbnail8_2","Thumbnail8_3"}),
        new ERASER_SETTING("Thumbnail9_c",new []{"Thumbnail9_0","Thumbnail9_1","Thumbnail9_2","Thumbnail9_3"}),
        new ERASER_SETTING("Thumbnail10_c",new []{"Thumbnail10_0","Thumbnail10_1","Thumbnail10_2","Thumbnail10_3"}),
        new ERASER_SETTING("Thumbnail11_c",new []{"Thumbnail11_0","Thumbnail11_1","Thumbnail11_2","Thumbnail11_3"}),
        new ERASER_SETTING("Thumbnail12_c",new []{"Thumbnail12_0","Thumbnail12_1","Thumbnail12_2","Thumbnail12_3"}),
        new ERASER_SETTING("Thumbnail13_c",new []{"Thumbnail13_0","Thumbnail13_1","Thumbnail13_2","Thumbnail13_3"}),
        new ERASER_SETTING("Thumbnail14_c",new []{"Thumbnail14_0","Thumbnail14_1","Thumbnail14_2","Thumbnail14_3"}),
        new ERASER_SETTING("Thumbnail15_c",new []{"Thumbnail15_0","Thumbnail15_1","Thumbnail15_2","Thumbnail15_3"}),
        new ERASER_SETTING("Thumbnail16_c",new []{"Thumbnail16_0","Thumbnail16_1","Thumbnail16_2","Thumbnail16_3"}),
        new ERASER_SETTING("Thumbnail17_c",new []{"Thumbnail17_0","Thumbnail17_1","Thumbnail17_2","Thumbnail17_3"}),
        new ERASER_SETTING("Thumbnail18_c",new []{"Thumbnail18_0","Thumbnail18_1","Thumbnail18_2","Thumbnail18_3"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail19_0"}),
        new ERASER_SETTING("Thumbnail20_c",new []{"Thumbnail20_0","Thumbnail20_1","Thumbnail20_2","Thumbnail20_3"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail21_0"}),
        new ERASER_SETTING("Thumbnail22_c",new []{"Thumbnail22_0","Thumbnail22_1","Thumbnail22_2","Thumbnail22_3"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail23_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail24_0"}),
        new ERASER_SETTING("Thumbnail25_c",new []{"Thumbnail25_0","Thumbnail25_1","Thumbnail25_2","Thumbnail25_3"}),
        new ERASER_SETTING("Thumbnail26_c",new []{"Thumbnail26_0","Thumbnail26_1","Thumbnail26_2","Thumbnail26_3"}),
        new ERASER_SETTING("Thumbnail27_c",new []{"Thumbnail27_0","Thumbnail27_1","Thumbnail27_2","Thumbnail27_3"}),
        new ERASER_SETTING("Thumbnail28_c",new []{"Thumbnail28_0","Thumbnail28_1","Thumbnail28_2","Thumbnail28_3"}),
        new ERASER_SETTING("Thumbnail29_c",new []{"Thumbnail29_0","Thumbnail29_1","Thumbnail29_2","Thumbnail29_3"}),
        new ERASER_SETTING("Thumbnail30_c",new []{"Thumbnail30_0","Thumbnail30_1","Thumbnail30_2","Thumbnail30_3"}),
        new ERASER_SETTING("Thumbnail31_c",new []{"Thumbnail31_0","Thumbnail31_1","Thumbnail31_2","Thumbnail31_3"}),
        new ERASER_SETTING("Thumbnail32_c",new []{"Thumbnail32_0","Thumbnail32_1","Thumbnail32_2","Thumbnail32_3"}),
        new ERASER_SETTING("Thumbnail33_c",new []{"Thumbnail33_0","Thumbnail33_1","Thumbnail33_2","Thumbnail33_3"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail34_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail35_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail36_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail37_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail38_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail39_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail40_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail41_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail0_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail0_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail0_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail0_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail0_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail0_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail48_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail49_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail50_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail51_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail52_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail53_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail54_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail55_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail56_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail57_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail58_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail59_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail60_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail61_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail62_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail63_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail64_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail65_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail66_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail67_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail68_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail69_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail70_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail71_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail72_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail73_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail74_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail75_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail76_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail77_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail78_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail79_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail80_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail81_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail82_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail83_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail84_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail85_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail86_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail87_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail88_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail89_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail90_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail91_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail92_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail93_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail94_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail95_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail96_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail97_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail98_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail99_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail100_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail101_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail102_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail103_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail104_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail105_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail106_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail107_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail108_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail109_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail110_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail111_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail112_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail113_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail114_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail115_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail116_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail117_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail118_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail119_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail120_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail121_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail122_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail123_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail124_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail125_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail126_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail127_0"}),
        new ERASER_SETTING("Thumbnail128_0",new []{"Thumbnail128_0","Thumbnail128_1","Thumbnail128_2","Thumbnail128_3"})
        ,new ERASER_SETTING("Thumbnail129_0",new []{"Thumbnail129_0","Thumbnail129_1","Thumbnail129_2","Thumbnail129_3"})
        ,new ERASER_SETTING("Thumbnail130_0",new []{"Thumbnail130_0","Thumbnail130_1","Thumbnail130_2","Thumbnail130_3"})
        ,new ERASER_SETTING(string.Empty,new []{"Thumbnail131_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail132_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail133_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail134_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail135_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail136_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail137_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail138_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail139_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail140_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail141_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail142_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail143_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail144_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail145_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail146_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail147_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail148_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail149_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail150_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail151_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail152_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail153_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail154_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail155_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail156_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail157_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail158_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail159_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail160_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail161_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail162_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail163_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail164_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail165_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail166_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail167_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail168_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail169_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail170_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail171_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail172_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail173_0"}),
        new ERASER_SETTING(string.Empty,new []{"Thumbnail174_0"})
    };
}
