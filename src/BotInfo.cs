/*
 * Gives a bot a random display name and starting score once at start, then copies both to its
 * Player component, where the other bot scripts read them. Names come from a fixed table of 189
 * entries, from "Archer000" to "Archer188", and scores range from 0 to 999.
 */
using UnityEngine;

public class BotInfo : MonoBehaviour
{
    /// <summary>
    /// The chosen name, kept here and also copied to Player.
    /// </summary>
    public string username;
    /// <summary>
    /// A local copy of the starting score; during play only Player.score changes.
    /// </summary>
    private int score;

    /// <summary>
    /// The table size sets the pool of names. It must equal the highest index filled in RandomName
    /// plus one, because an unfilled slot of a string array holds null.
    /// </summary>
    private string[] names = new string[189];

    // Start is called before the first frame update
    void Start()
    {
        // Start runs once, so each bot draws one name and one score. Every bot draws on its own,
        // so two bots can get the same name.
        username = RandomName();
        score = RandomScore();

        // BotAttack reads Player.score for the arrow's scale and the kill reward. A starting score
        // of 600 gives a scale of 0.7 + 1.5 = 2.2, and hitting this bot is worth 600 / 20 = 30
        // points.
        gameObject.GetComponent<Player>().username = username;
        gameObject.GetComponent<Player>().score = score;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private string RandomName()
    {
        // The index is drawn before the table is filled, which works because it is only used at
        // the return. Integer Random.Range excludes the upper bound, so i runs from 0 to
        // names.Length - 1, here 0 to 188.
        int i = Random.Range(0, names.Length);

        // Every call refills all 189 slots. Entry k is "Archer" followed by k padded to three
        // digits, so index 42 gives "Archer042".
        names[0] = "Archer000";
        names[1] = "Archer001";
        names[2] = "Archer002";
        names[3] = "Archer003";
        names[4] = "Archer004";
        names[5] = "Archer005";
        names[6] = "Archer006";
        names[7] = "Archer007";
        names[8] = "Archer008";
        names[9] = "Archer009";
        names[10] = "Archer010";
        names[11] = "Archer011";
        names[12] = "Archer012";
        names[13] = "Archer013";
        names[14] = "Archer014";
        names[15] = "Archer015";
        names[16] = "Archer016";
        names[17] = "Archer017";
        names[18] = "Archer018";
        names[19] = "Archer019";
        names[20] = "Archer020";
        names[21] = "Archer021";
        names[22] = "Archer022";
        names[23] = "Archer023";
        names[24] = "Archer024";
        names[25] = "Archer025";
        names[26] = "Archer026";
        names[27] = "Archer027";
        names[28] = "Archer028";
        names[29] = "Archer029";
        names[30] = "Archer030";
        names[31] = "Archer031";
        names[32] = "Archer032";
        names[33] = "Archer033";
        names[34] = "Archer034";
        names[35] = "Archer035";
        names[36] = "Archer036";
        names[37] = "Archer037";
        names[38] = "Archer038";
        names[39] = "Archer039";
        names[40] = "Archer040";
        names[41] = "Archer041";
        names[42] = "Archer042";
        names[43] = "Archer043";
        names[44] = "Archer044";
        names[45] = "Archer045";
        names[46] = "Archer046";
        names[47] = "Archer047";
        names[48] = "Archer048";
        names[49] = "Archer049";
        names[50] = "Archer050";
        names[51] = "Archer051";
        names[52] = "Archer052";
        names[53] = "Archer053";
        names[54] = "Archer054";
        names[55] = "Archer055";
        names[56] = "Archer056";
        names[57] = "Archer057";
        names[58] = "Archer058";
        names[59] = "Archer059";
        names[60] = "Archer060";
        names[61] = "Archer061";
        names[62] = "Archer062";
        names[63] = "Archer063";
        names[64] = "Archer064";
        names[65] = "Archer065";
        names[66] = "Archer066";
        names[67] = "Archer067";
        names[68] = "Archer068";
        names[69] = "Archer069";
        names[70] = "Archer070";
        names[71] = "Archer071";
        names[72] = "Archer072";
        names[73] = "Archer073";
        names[74] = "Archer074";
        names[75] = "Archer075";
        names[76] = "Archer076";
        names[77] = "Archer077";
        names[78] = "Archer078";
        names[79] = "Archer079";
        names[80] = "Archer080";
        names[81] = "Archer081";
        names[82] = "Archer082";
        names[83] = "Archer083";
        names[84] = "Archer084";
        names[85] = "Archer085";
        names[86] = "Archer086";
        names[87] = "Archer087";
        names[88] = "Archer088";
        names[89] = "Archer089";
        names[90] = "Archer090";
        names[91] = "Archer091";
        names[92] = "Archer092";
        names[93] = "Archer093";
        names[94] = "Archer094";
        names[95] = "Archer095";
        names[96] = "Archer096";
        names[97] = "Archer097";
        names[98] = "Archer098";
        names[99] = "Archer099";
        names[100] = "Archer100";
        names[101] = "Archer101";
        names[102] = "Archer102";
        names[103] = "Archer103";
        names[104] = "Archer104";
        names[105] = "Archer105";
        names[106] = "Archer106";
        names[107] = "Archer107";
        names[108] = "Archer108";
        names[109] = "Archer109";
        names[110] = "Archer110";
        names[111] = "Archer111";
        names[112] = "Archer112";
        names[113] = "Archer113";
        names[114] = "Archer114";
        names[115] = "Archer115";
        names[116] = "Archer116";
        names[117] = "Archer117";
        names[118] = "Archer118";
        names[119] = "Archer119";
        names[120] = "Archer120";
        names[121] = "Archer121";
        names[122] = "Archer122";
        names[123] = "Archer123";
        names[124] = "Archer124";
        names[125] = "Archer125";
        names[126] = "Archer126";
        names[127] = "Archer127";
        names[128] = "Archer128";
        names[129] = "Archer129";
        names[130] = "Archer130";
        names[131] = "Archer131";
        names[132] = "Archer132";
        names[133] = "Archer133";
        names[134] = "Archer134";
        names[135] = "Archer135";
        names[136] = "Archer136";
        names[137] = "Archer137";
        names[138] = "Archer138";
        names[139] = "Archer139";
        names[140] = "Archer140";
        names[141] = "Archer141";
        names[142] = "Archer142";
        names[143] = "Archer143";
        names[144] = "Archer144";
        names[145] = "Archer145";
        names[146] = "Archer146";
        names[147] = "Archer147";
        names[148] = "Archer148";
        names[149] = "Archer149";
        names[150] = "Archer150";
        names[151] = "Archer151";
        names[152] = "Archer152";
        names[153] = "Archer153";
        names[154] = "Archer154";
        names[155] = "Archer155";
        names[156] = "Archer156";
        names[157] = "Archer157";
        names[158] = "Archer158";
        names[159] = "Archer159";
        names[160] = "Archer160";
        names[161] = "Archer161";
        names[162] = "Archer162";
        names[163] = "Archer163";
        names[164] = "Archer164";
        names[165] = "Archer165";
        names[166] = "Archer166";
        names[167] = "Archer167";
        names[168] = "Archer168";
        names[169] = "Archer169";
        names[170] = "Archer170";
        names[171] = "Archer171";
        names[172] = "Archer172";
        names[173] = "Archer173";
        names[174] = "Archer174";
        names[175] = "Archer175";
        names[176] = "Archer176";
        names[177] = "Archer177";
        names[178] = "Archer178";
        names[179] = "Archer179";
        names[180] = "Archer180";
        names[181] = "Archer181";
        names[182] = "Archer182";
        names[183] = "Archer183";
        names[184] = "Archer184";
        names[185] = "Archer185";
        names[186] = "Archer186";
        names[187] = "Archer187";
        names[188] = "Archer188";

        // Every slot was filled above, so the returned name is never null.
        return names[i];
    }

    /// <summary>
    /// Integer Random.Range excludes 1000, so scores run from 0 to 999 with equal chance.
    /// </summary>
    private int RandomScore()
    {
        return Random.Range(0, 1000);
    }
}
