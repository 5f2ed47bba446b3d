/*
 * Serves a fixed set of 375 strings by number, each stored as a UTF-8 byte slice inside one shared
 * byte array and decoded only when first asked for. Each numbered accessor checks its own slot in
 * the shared string cache and, if the slot is null, calls the private loader with its slot index,
 * byte offset and byte length. The loader decodes that slice, stores the text in the slot and
 * returns it, so later calls skip decoding. Both static arrays are shared state that must be
 * assigned before the first accessor call: the byte array must hold at least 8992 bytes and the
 * cache at least 375 slots. The slices are laid end to end in index order, so each offset equals
 * the previous offset plus the previous length.
 */
using System.Data.Common;
using System.Text;
using System.Runtime.InteropServices;

namespace SelroVan
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal partial class StringTable
    {
        /// <summary>
        /// Raw UTF-8 bytes for every entry, packed back to back with no gaps or overlaps. Entries
        /// address it only by byte offset and byte length, so it needs at least 8992 bytes, the end
        /// of the last slice (8985 + 7). If it is null, the first decode throws
        /// ArgumentNullException. If it is shorter, any slice running past its end throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static byte[] Data;

        /// <summary>
        /// One slot per accessor, indexed by the number in the accessor's name, so it needs at
        /// least 375 slots (0 through 374). A null slot means the entry has not been decoded yet,
        /// and a filled slot is returned as is. If the array itself is null, the first accessor
        /// call throws NullReferenceException before any decoding happens.
        /// </summary>
        internal static string[] Cache;

        /// <summary>
        /// Decodes one entry and records it so that the calling accessor's null check succeeds next
        /// time. The index must match the accessor's own slot. If it differs, the accessor's slot
        /// stays null, so it decodes again on every call and overwrites another entry's slot each
        /// time. Offset and length count bytes, not characters.
        /// </summary>
        private static string Load(int index, int offset, int length)
        {
            // Decoding runs before the cache write. If the slice falls outside Data, the exception
            // leaves the slot null and a later call simply tries again. Because the length is in
            // bytes, a slice holding multi-byte UTF-8 sequences yields fewer characters than its
            // length: a 3-byte slice holding one three-byte sequence becomes a single char.
            string text = Encoding.UTF8.GetString(Data, offset, length);
            // GetString does not return null, so once this store runs the slot is non-null. From
            // then on the accessor's ?? returns it without decoding, unless other code sets the
            // slot back to null. Two threads making the first call at the same time can each
            // decode and store; both hold the same text, and the later write is the one kept.
            Cache[index] = text;
            // Returning the local, instead of reading the slot back, hands this caller exactly the
            // string it decoded even if another thread writes the slot in between.
            return text;
        }

        /// <summary>
        /// A zero-length slice decodes to an empty string, which is non-null, so this entry is
        /// cached after its first call like every other. It starts at offset 0, the same start as
        /// String1, and takes up no bytes.
        /// </summary>
        public static string String0() => Cache[0] ?? Load(0, 0, 0);

        /// <summary>
        /// Covers bytes 0 to 19. The next entry begins at 20 because each offset is the previous
        /// offset plus the previous length (0 + 20 = 20).
        /// </summary>
        public static string String1() => Cache[1] ?? Load(1, 0, 20);

        /// <summary>
        /// Changing any length means shifting the offset of every later entry by the same amount.
        /// For example, making String1 21 bytes long moves this offset to 21, moves every later
        /// offset up by one, and requires Data to grow by one byte.
        /// </summary>
        public static string String2() => Cache[2] ?? Load(2, 20, 7);

        /// <summary>
        /// A worked check of the packing: String2 covers bytes 20 to 26, so this slice starts at
        /// 27. Its 51 bytes end at 77, and String4 starts at 78.
        /// </summary>
        public static string String3() => Cache[3] ?? Load(3, 27, 51);

        public static string String4() => Cache[4] ?? Load(4, 78, 13);

        public static string String5() => Cache[5] ?? Load(5, 91, 9);

        public static string String6() => Cache[6] ?? Load(6, 100, 8);

        public static string String7() => Cache[7] ?? Load(7, 108, 7);

        public static string String8() => Cache[8] ?? Load(8, 115, 12);

        public static string String9() => Cache[9] ?? Load(9, 127, 10);

        /// <summary>
        /// 30 bytes from offset 137 cover bytes 137 to 166, so String11 begins at 167.
        /// </summary>
        public static string String10() => Cache[10] ?? Load(10, 137, 30);

        public static string String11() => Cache[11] ?? Load(11, 167, 7);

        public static string String12() => Cache[12] ?? Load(12, 174, 15);

        public static string String13() => Cache[13] ?? Load(13, 189, 12);

        public static string String14() => Cache[14] ?? Load(14, 201, 4);

        public static string String15() => Cache[15] ?? Load(15, 205, 7);

        public static string String16() => Cache[16] ?? Load(16, 212, 9);

        public static string String17() => Cache[17] ?? Load(17, 221, 7);

        public static string String18() => Cache[18] ?? Load(18, 228, 24);

        public static string String19() => Cache[19] ?? Load(19, 252, 10);

        public static string String20() => Cache[20] ?? Load(20, 262, 26);

        public static string String21() => Cache[21] ?? Load(21, 288, 6);

        public static string String22() => Cache[22] ?? Load(22, 294, 15);

        public static string String23() => Cache[23] ?? Load(23, 309, 6);

        public static string String24() => Cache[24] ?? Load(24, 315, 9);

        public static string String25() => Cache[25] ?? Load(25, 324, 6);

        public static string String26() => Cache[26] ?? Load(26, 330, 14);

        public static string String27() => Cache[27] ?? Load(27, 344, 7);

        public static string String28() => Cache[28] ?? Load(28, 351, 15);

        public static string String29() => Cache[29] ?? Load(29, 366, 8);

        public static string String30() => Cache[30] ?? Load(30, 374, 3);

        public static string String31() => Cache[31] ?? Load(31, 377, 10);

        public static string String32() => Cache[32] ?? Load(32, 387, 8);

        /// <summary>
        /// 34 bytes from 395 end at 428; String34 continues at 429.
        /// </summary>
        public static string String33() => Cache[33] ?? Load(33, 395, 34);

        public static string String34() => Cache[34] ?? Load(34, 429, 5);

        public static string String35() => Cache[35] ?? Load(35, 434, 3);

        public static string String36() => Cache[36] ?? Load(36, 437, 32);

        public static string String37() => Cache[37] ?? Load(37, 469, 41);

        public static string String38() => Cache[38] ?? Load(38, 510, 6);

        /// <summary>
        /// 47 bytes from 516 cover 516 to 562, and the next entry starts at 563.
        /// </summary>
        public static string String39() => Cache[39] ?? Load(39, 516, 47);

        public static string String40() => Cache[40] ?? Load(40, 563, 20);

        public static string String41() => Cache[41] ?? Load(41, 583, 6);

        public static string String42() => Cache[42] ?? Load(42, 589, 8);

        public static string String43() => Cache[43] ?? Load(43, 597, 12);

        public static string String44() => Cache[44] ?? Load(44, 609, 7);

        public static string String45() => Cache[45] ?? Load(45, 616, 6);

        public static string String46() => Cache[46] ?? Load(46, 622, 21);

        public static string String47() => Cache[47] ?? Load(47, 643, 14);

        public static string String48() => Cache[48] ?? Load(48, 657, 5);

        public static string String49() => Cache[49] ?? Load(49, 662, 7);

        public static string String50() => Cache[50] ?? Load(50, 669, 8);

        public static string String51() => Cache[51] ?? Load(51, 677, 16);

        public static string String52() => Cache[52] ?? Load(52, 693, 38);

        public static string String53() => Cache[53] ?? Load(53, 731, 10);

        public static string String54() => Cache[54] ?? Load(54, 741, 9);

        public static string String55() => Cache[55] ?? Load(55, 750, 6);

        public static string String56() => Cache[56] ?? Load(56, 756, 5);

        public static string String57() => Cache[57] ?? Load(57, 761, 47);

        public static string String58() => Cache[58] ?? Load(58, 808, 13);

        /// <summary>
        /// A one-byte slice at 821 decodes to at most one char. A lone byte above 0x7F is not a
        /// complete UTF-8 sequence, and Encoding.UTF8 replaces it with U+FFFD rather than throwing.
        /// </summary>
        public static string String59() => Cache[59] ?? Load(59, 821, 1);

        /// <summary>
        /// Another one-byte slice, at 822, right after String59's byte. Adjacent single-byte
        /// entries still get separate slots and separate decodes.
        /// </summary>
        public static string String60() => Cache[60] ?? Load(60, 822, 1);

        public static string String61() => Cache[61] ?? Load(61, 823, 11);

        public static string String62() => Cache[62] ?? Load(62, 834, 8);

        public static string String63() => Cache[63] ?? Load(63, 842, 7);

        public static string String64() => Cache[64] ?? Load(64, 849, 15);

        public static string String65() => Cache[65] ?? Load(65, 864, 8);

        public static string String66() => Cache[66] ?? Load(66, 872, 7);

        public static string String67() => Cache[67] ?? Load(67, 879, 12);

        public static string String68() => Cache[68] ?? Load(68, 891, 4);

        public static string String69() => Cache[69] ?? Load(69, 895, 8);

        public static string String70() => Cache[70] ?? Load(70, 903, 10);

        public static string String71() => Cache[71] ?? Load(71, 913, 10);

        public static string String72() => Cache[72] ?? Load(72, 923, 14);

        public static string String73() => Cache[73] ?? Load(73, 937, 7);

        public static string String74() => Cache[74] ?? Load(74, 944, 11);

        public static string String75() => Cache[75] ?? Load(75, 955, 5);

        public static string String76() => Cache[76] ?? Load(76, 960, 8);

        public static string String77() => Cache[77] ?? Load(77, 968, 8);

        public static string String78() => Cache[78] ?? Load(78, 976, 8);

        public static string String79() => Cache[79] ?? Load(79, 984, 7);

        public static string String80() => Cache[80] ?? Load(80, 991, 5);

        /// <summary>
        /// 47 bytes from 996 cover 996 to 1042, so String82 starts at 1043.
        /// </summary>
        public static string String81() => Cache[81] ?? Load(81, 996, 47);

        public static string String82() => Cache[82] ?? Load(82, 1043, 8);

        public static string String83() => Cache[83] ?? Load(83, 1051, 18);

        public static string String84() => Cache[84] ?? Load(84, 1069, 3);

        public static string String85() => Cache[85] ?? Load(85, 1072, 15);

        public static string String86() => Cache[86] ?? Load(86, 1087, 5);

        public static string String87() => Cache[87] ?? Load(87, 1092, 5);

        public static string String88() => Cache[88] ?? Load(88, 1097, 4);

        public static string String89() => Cache[89] ?? Load(89, 1101, 1);

        public static string String90() => Cache[90] ?? Load(90, 1102, 4);

        public static string String91() => Cache[91] ?? Load(91, 1106, 4);

        public static string String92() => Cache[92] ?? Load(92, 1110, 5);

        public static string String93() => Cache[93] ?? Load(93, 1115, 7);

        public static string String94() => Cache[94] ?? Load(94, 1122, 8);

        public static string String95() => Cache[95] ?? Load(95, 1130, 13);

        public static string String96() => Cache[96] ?? Load(96, 1143, 7);

        public static string String97() => Cache[97] ?? Load(97, 1150, 4);

        public static string String98() => Cache[98] ?? Load(98, 1154, 4);

        public static string String99() => Cache[99] ?? Load(99, 1158, 14);

        public static string String100() => Cache[100] ?? Load(100, 1172, 13);

        public static string String101() => Cache[101] ?? Load(101, 1185, 11);

        public static string String102() => Cache[102] ?? Load(102, 1196, 10);

        public static string String103() => Cache[103] ?? Load(103, 1206, 1);

        /// <summary>
        /// A two-byte slice at 1207 and 1208 gives two chars if both bytes are single-byte UTF-8,
        /// or one char if they form one two-byte sequence.
        /// </summary>
        public static string String104() => Cache[104] ?? Load(104, 1207, 2);

        public static string String105() => Cache[105] ?? Load(105, 1209, 8);

        public static string String106() => Cache[106] ?? Load(106, 1217, 11);

        public static string String107() => Cache[107] ?? Load(107, 1228, 10);

        public static string String108() => Cache[108] ?? Load(108, 1238, 1);

        public static string String109() => Cache[109] ?? Load(109, 1239, 10);

        public static string String110() => Cache[110] ?? Load(110, 1249, 4);

        public static string String111() => Cache[111] ?? Load(111, 1253, 4);

        public static string String112() => Cache[112] ?? Load(112, 1257, 10);

        public static string String113() => Cache[113] ?? Load(113, 1267, 13);

        public static string String114() => Cache[114] ?? Load(114, 1280, 7);

        public static string String115() => Cache[115] ?? Load(115, 1287, 2);

        public static string String116() => Cache[116] ?? Load(116, 1289, 2);

        public static string String117() => Cache[117] ?? Load(117, 1291, 3);

        public static string String118() => Cache[118] ?? Load(118, 1294, 4);

        public static string String119() => Cache[119] ?? Load(119, 1298, 7);

        public static string String120() => Cache[120] ?? Load(120, 1305, 8);

        public static string String121() => Cache[121] ?? Load(121, 1313, 9);

        public static string String122() => Cache[122] ?? Load(122, 1322, 11);

        public static string String123() => Cache[123] ?? Load(123, 1333, 9);

        public static string String124() => Cache[124] ?? Load(124, 1342, 9);

        public static string String125() => Cache[125] ?? Load(125, 1351, 8);

        public static string String126() => Cache[126] ?? Load(126, 1359, 10);

        public static string String127() => Cache[127] ?? Load(127, 1369, 8);

        public static string String128() => Cache[128] ?? Load(128, 1377, 7);

        public static string String129() => Cache[129] ?? Load(129, 1384, 11);

        public static string String130() => Cache[130] ?? Load(130, 1395, 9);

        public static string String131() => Cache[131] ?? Load(131, 1404, 14);

        public static string String132() => Cache[132] ?? Load(132, 1418, 11);

        public static string String133() => Cache[133] ?? Load(133, 1429, 14);

        public static string String134() => Cache[134] ?? Load(134, 1443, 10);

        public static string String135() => Cache[135] ?? Load(135, 1453, 5);

        public static string String136() => Cache[136] ?? Load(136, 1458, 19);

        public static string String137() => Cache[137] ?? Load(137, 1477, 16);

        public static string String138() => Cache[138] ?? Load(138, 1493, 19);

        /// <summary>
        /// 23 bytes from 1512 end at 1534, and String140 continues at 1535.
        /// </summary>
        public static string String139() => Cache[139] ?? Load(139, 1512, 23);

        public static string String140() => Cache[140] ?? Load(140, 1535, 22);

        public static string String141() => Cache[141] ?? Load(141, 1557, 25);

        public static string String142() => Cache[142] ?? Load(142, 1582, 27);

        public static string String143() => Cache[143] ?? Load(143, 1609, 18);

        public static string String144() => Cache[144] ?? Load(144, 1627, 20);

        public static string String145() => Cache[145] ?? Load(145, 1647, 17);

        public static string String146() => Cache[146] ?? Load(146, 1664, 20);

        public static string String147() => Cache[147] ?? Load(147, 1684, 24);

        public static string String148() => Cache[148] ?? Load(148, 1708, 23);

        public static string String149() => Cache[149] ?? Load(149, 1731, 26);

        public static string String150() => Cache[150] ?? Load(150, 1757, 28);

        public static string String151() => Cache[151] ?? Load(151, 1785, 19);

        public static string String152() => Cache[152] ?? Load(152, 1804, 19);

        public static string String153() => Cache[153] ?? Load(153, 1823, 16);

        public static string String154() => Cache[154] ?? Load(154, 1839, 19);

        public static string String155() => Cache[155] ?? Load(155, 1858, 23);

        public static string String156() => Cache[156] ?? Load(156, 1881, 22);

        public static string String157() => Cache[157] ?? Load(157, 1903, 25);

        public static string String158() => Cache[158] ?? Load(158, 1928, 27);

        public static string String159() => Cache[159] ?? Load(159, 1955, 18);

        public static string String160() => Cache[160] ?? Load(160, 1973, 19);

        public static string String161() => Cache[161] ?? Load(161, 1992, 18);

        public static string String162() => Cache[162] ?? Load(162, 2010, 19);

        public static string String163() => Cache[163] ?? Load(163, 2029, 16);

        public static string String164() => Cache[164] ?? Load(164, 2045, 26);

        public static string String165() => Cache[165] ?? Load(165, 2071, 18);

        public static string String166() => Cache[166] ?? Load(166, 2089, 19);

        public static string String167() => Cache[167] ?? Load(167, 2108, 16);

        public static string String168() => Cache[168] ?? Load(168, 2124, 26);

        public static string String169() => Cache[169] ?? Load(169, 2150, 18);

        public static string String170() => Cache[170] ?? Load(170, 2168, 19);

        public static string String171() => Cache[171] ?? Load(171, 2187, 16);

        public static string String172() => Cache[172] ?? Load(172, 2203, 26);

        public static string String173() => Cache[173] ?? Load(173, 2229, 19);

        public static string String174() => Cache[174] ?? Load(174, 2248, 20);

        public static string String175() => Cache[175] ?? Load(175, 2268, 17);

        public static string String176() => Cache[176] ?? Load(176, 2285, 27);

        public static string String177() => Cache[177] ?? Load(177, 2312, 23);

        public static string String178() => Cache[178] ?? Load(178, 2335, 24);

        public static string String179() => Cache[179] ?? Load(179, 2359, 21);

        /// <summary>
        /// 31 bytes from 2380 cover 2380 to 2410, so the next entry starts at 2411.
        /// </summary>
        public static string String180() => Cache[180] ?? Load(180, 2380, 31);

        public static string String181() => Cache[181] ?? Load(181, 2411, 22);

        public static string String182() => Cache[182] ?? Load(182, 2433, 23);

        public static string String183() => Cache[183] ?? Load(183, 2456, 20);

        public static string String184() => Cache[184] ?? Load(184, 2476, 30);

        public static string String185() => Cache[185] ?? Load(185, 2506, 7);

        public static string String186() => Cache[186] ?? Load(186, 2513, 16);

        public static string String187() => Cache[187] ?? Load(187, 2529, 8);

        public static string String188() => Cache[188] ?? Load(188, 2537, 19);

        public static string String189() => Cache[189] ?? Load(189, 2556, 10);

        public static string String190() => Cache[190] ?? Load(190, 2566, 16);

        public static string String191() => Cache[191] ?? Load(191, 2582, 7);

        public static string String192() => Cache[192] ?? Load(192, 2589, 6);

        public static string String193() => Cache[193] ?? Load(193, 2595, 18);

        public static string String194() => Cache[194] ?? Load(194, 2613, 7);

        public static string String195() => Cache[195] ?? Load(195, 2620, 4);

        public static string String196() => Cache[196] ?? Load(196, 2624, 23);

        public static string String197() => Cache[197] ?? Load(197, 2647, 8);

        public static string String198() => Cache[198] ?? Load(198, 2655, 8);

        public static string String199() => Cache[199] ?? Load(199, 2663, 5);

        public static string String200() => Cache[200] ?? Load(200, 2668, 22);

        public static string String201() => Cache[201] ?? Load(201, 2690, 14);

        public static string String202() => Cache[202] ?? Load(202, 2704, 16);

        public static string String203() => Cache[203] ?? Load(203, 2720, 10);

        public static string String204() => Cache[204] ?? Load(204, 2730, 8);

        public static string String205() => Cache[205] ?? Load(205, 2738, 18);

        public static string String206() => Cache[206] ?? Load(206, 2756, 24);

        public static string String207() => Cache[207] ?? Load(207, 2780, 24);

        public static string String208() => Cache[208] ?? Load(208, 2804, 23);

        public static string String209() => Cache[209] ?? Load(209, 2827, 23);

        public static string String210() => Cache[210] ?? Load(210, 2850, 18);

        public static string String211() => Cache[211] ?? Load(211, 2868, 26);

        public static string String212() => Cache[212] ?? Load(212, 2894, 22);

        public static string String213() => Cache[213] ?? Load(213, 2916, 20);

        public static string String214() => Cache[214] ?? Load(214, 2936, 19);

        public static string String215() => Cache[215] ?? Load(215, 2955, 10);

        public static string String216() => Cache[216] ?? Load(216, 2965, 21);

        public static string String217() => Cache[217] ?? Load(217, 2986, 20);

        public static string String218() => Cache[218] ?? Load(218, 3006, 20);

        public static string String219() => Cache[219] ?? Load(219, 3026, 22);

        public static string String220() => Cache[220] ?? Load(220, 3048, 20);

        public static string String221() => Cache[221] ?? Load(221, 3068, 11);

        public static string String222() => Cache[222] ?? Load(222, 3079, 17);

        public static string String223() => Cache[223] ?? Load(223, 3096, 15);

        public static string String224() => Cache[224] ?? Load(224, 3111, 9);

        public static string String225() => Cache[225] ?? Load(225, 3120, 7);

        public static string String226() => Cache[226] ?? Load(226, 3127, 9);

        public static string String227() => Cache[227] ?? Load(227, 3136, 7);

        public static string String228() => Cache[228] ?? Load(228, 3143, 10);

        public static string String229() => Cache[229] ?? Load(229, 3153, 20);

        public static string String230() => Cache[230] ?? Load(230, 3173, 18);

        public static string String231() => Cache[231] ?? Load(231, 3191, 7);

        public static string String232() => Cache[232] ?? Load(232, 3198, 8);

        public static string String233() => Cache[233] ?? Load(233, 3206, 9);

        public static string String234() => Cache[234] ?? Load(234, 3215, 17);

        public static string String235() => Cache[235] ?? Load(235, 3232, 15);

        public static string String236() => Cache[236] ?? Load(236, 3247, 7);

        public static string String237() => Cache[237] ?? Load(237, 3254, 10);

        public static string String238() => Cache[238] ?? Load(238, 3264, 14);

        public static string String239() => Cache[239] ?? Load(239, 3278, 15);

        public static string String240() => Cache[240] ?? Load(240, 3293, 11);

        public static string String241() => Cache[241] ?? Load(241, 3304, 6);

        public static string String242() => Cache[242] ?? Load(242, 3310, 4);

        /// <summary>
        /// A one-byte slice at 3314, like String246 at 3341 and String248 at 3355, each cached in
        /// its own slot.
        /// </summary>
        public static string String243() => Cache[243] ?? Load(243, 3314, 1);

        public static string String244() => Cache[244] ?? Load(244, 3315, 11);

        public static string String245() => Cache[245] ?? Load(245, 3326, 15);

        public static string String246() => Cache[246] ?? Load(246, 3341, 1);

        public static string String247() => Cache[247] ?? Load(247, 3342, 13);

        public static string String248() => Cache[248] ?? Load(248, 3355, 1);

        public static string String249() => Cache[249] ?? Load(249, 3356, 13);

        public static string String250() => Cache[250] ?? Load(250, 3369, 16);

        public static string String251() => Cache[251] ?? Load(251, 3385, 11);

        public static string String252() => Cache[252] ?? Load(252, 3396, 4);

        public static string String253() => Cache[253] ?? Load(253, 3400, 6);

        public static string String254() => Cache[254] ?? Load(254, 3406, 17);

        public static string String255() => Cache[255] ?? Load(255, 3423, 15);

        public static string String256() => Cache[256] ?? Load(256, 3438, 9);

        public static string String257() => Cache[257] ?? Load(257, 3447, 4);

        public static string String258() => Cache[258] ?? Load(258, 3451, 3);

        public static string String259() => Cache[259] ?? Load(259, 3454, 8);

        public static string String260() => Cache[260] ?? Load(260, 3462, 3);

        public static string String261() => Cache[261] ?? Load(261, 3465, 1);

        public static string String262() => Cache[262] ?? Load(262, 3466, 4);

        public static string String263() => Cache[263] ?? Load(263, 3470, 7);

        public static string String264() => Cache[264] ?? Load(264, 3477, 6);

        public static string String265() => Cache[265] ?? Load(265, 3483, 11);

        public static string String266() => Cache[266] ?? Load(266, 3494, 10);

        public static string String267() => Cache[267] ?? Load(267, 3504, 23);

        public static string String268() => Cache[268] ?? Load(268, 3527, 10);

        public static string String269() => Cache[269] ?? Load(269, 3537, 10);

        /// <summary>
        /// 32 bytes from 3547 cover 3547 to 3578, and String271 begins at 3579.
        /// </summary>
        public static string String270() => Cache[270] ?? Load(270, 3547, 32);

        public static string String271() => Cache[271] ?? Load(271, 3579, 6);

        public static string String272() => Cache[272] ?? Load(272, 3585, 8);

        public static string String273() => Cache[273] ?? Load(273, 3593, 10);

        public static string String274() => Cache[274] ?? Load(274, 3603, 7);

        public static string String275() => Cache[275] ?? Load(275, 3610, 7);

        public static string String276() => Cache[276] ?? Load(276, 3617, 6);

        public static string String277() => Cache[277] ?? Load(277, 3623, 17);

        public static string String278() => Cache[278] ?? Load(278, 3640, 20);

        public static string String279() => Cache[279] ?? Load(279, 3660, 15);

        public static string String280() => Cache[280] ?? Load(280, 3675, 13);

        public static string String281() => Cache[281] ?? Load(281, 3688, 11);

        public static string String282() => Cache[282] ?? Load(282, 3699, 18);

        public static string String283() => Cache[283] ?? Load(283, 3717, 7);

        public static string String284() => Cache[284] ?? Load(284, 3724, 9);

        public static string String285() => Cache[285] ?? Load(285, 3733, 13);

        public static string String286() => Cache[286] ?? Load(286, 3746, 3);

        public static string String287() => Cache[287] ?? Load(287, 3749, 7);

        public static string String288() => Cache[288] ?? Load(288, 3756, 11);

        public static string String289() => Cache[289] ?? Load(289, 3767, 8);

        public static string String290() => Cache[290] ?? Load(290, 3775, 15);

        public static string String291() => Cache[291] ?? Load(291, 3790, 15);

        public static string String292() => Cache[292] ?? Load(292, 3805, 6);

        public static string String293() => Cache[293] ?? Load(293, 3811, 19);

        public static string String294() => Cache[294] ?? Load(294, 3830, 10);

        public static string String295() => Cache[295] ?? Load(295, 3840, 11);

        public static string String296() => Cache[296] ?? Load(296, 3851, 13);

        public static string String297() => Cache[297] ?? Load(297, 3864, 4);

        public static string String298() => Cache[298] ?? Load(298, 3868, 5);

        public static string String299() => Cache[299] ?? Load(299, 3873, 9);

        public static string String300() => Cache[300] ?? Load(300, 3882, 13);

        public static string String301() => Cache[301] ?? Load(301, 3895, 8);

        public static string String302() => Cache[302] ?? Load(302, 3903, 11);

        public static string String303() => Cache[303] ?? Load(303, 3914, 11);

        public static string String304() => Cache[304] ?? Load(304, 3925, 15);

        public static string String305() => Cache[305] ?? Load(305, 3940, 15);

        public static string String306() => Cache[306] ?? Load(306, 3955, 9);

        public static string String307() => Cache[307] ?? Load(307, 3964, 10);

        public static string String308() => Cache[308] ?? Load(308, 3974, 9);

        public static string String309() => Cache[309] ?? Load(309, 3983, 9);

        public static string String310() => Cache[310] ?? Load(310, 3992, 10);

        public static string String311() => Cache[311] ?? Load(311, 4002, 9);

        public static string String312() => Cache[312] ?? Load(312, 4011, 9);

        public static string String313() => Cache[313] ?? Load(313, 4020, 10);

        public static string String314() => Cache[314] ?? Load(314, 4030, 9);

        /// <summary>
        /// 54 bytes from 4039 end at 4092, and String316 starts at 4093.
        /// </summary>
        public static string String315() => Cache[315] ?? Load(315, 4039, 54);

        public static string String316() => Cache[316] ?? Load(316, 4093, 11);

        public static string String317() => Cache[317] ?? Load(317, 4104, 12);

        public static string String318() => Cache[318] ?? Load(318, 4116, 7);

        public static string String319() => Cache[319] ?? Load(319, 4123, 36);

        public static string String320() => Cache[320] ?? Load(320, 4159, 20);

        /// <summary>
        /// 60 bytes from 4179 cover 4179 to 4238, so String322's 68 bytes then run from 4239 to
        /// 4306.
        /// </summary>
        public static string String321() => Cache[321] ?? Load(321, 4179, 60);

        public static string String322() => Cache[322] ?? Load(322, 4239, 68);

        public static string String323() => Cache[323] ?? Load(323, 4307, 55);

        /// <summary>
        /// 102 bytes from 4362 run through 4463, and String325 starts at 4464.
        /// </summary>
        public static string String324() => Cache[324] ?? Load(324, 4362, 102);

        public static string String325() => Cache[325] ?? Load(325, 4464, 4);

        public static string String326() => Cache[326] ?? Load(326, 4468, 17);

        public static string String327() => Cache[327] ?? Load(327, 4485, 27);

        public static string String328() => Cache[328] ?? Load(328, 4512, 4);

        /// <summary>
        /// 1153 bytes from 4516 through 5668, so String330 starts at 5669. The decode cost is paid
        /// only while the slot is null; after the first call, the cached string is returned.
        /// </summary>
        public static string String329() => Cache[329] ?? Load(329, 4516, 1153);

        public static string String330() => Cache[330] ?? Load(330, 5669, 54);

        public static string String331() => Cache[331] ?? Load(331, 5723, 11);

        public static string String332() => Cache[332] ?? Load(332, 5734, 3);

        public static string String333() => Cache[333] ?? Load(333, 5737, 3);

        /// <summary>
        /// Two bytes at 5740 and 5741, so the result is one or two chars depending on how the bytes
        /// pair up as UTF-8.
        /// </summary>
        public static string String334() => Cache[334] ?? Load(334, 5740, 2);

        public static string String335() => Cache[335] ?? Load(335, 5742, 19);

        public static string String336() => Cache[336] ?? Load(336, 5761, 24);

        public static string String337() => Cache[337] ?? Load(337, 5785, 8);

        public static string String338() => Cache[338] ?? Load(338, 5793, 11);

        public static string String339() => Cache[339] ?? Load(339, 5804, 4);

        public static string String340() => Cache[340] ?? Load(340, 5808, 19);

        public static string String341() => Cache[341] ?? Load(341, 5827, 11);

        /// <summary>
        /// Two bytes at 5838 and 5839, ending just before String343's long slice at 5840.
        /// </summary>
        public static string String342() => Cache[342] ?? Load(342, 5838, 2);

        /// <summary>
        /// The longest slice in the table: 2688 bytes from 5840 through 8527 (5840 + 2688 = 8528,
        /// which is String344's offset). Like every other entry, a slice running past the end of
        /// Data throws on each call and leaves the slot null.
        /// </summary>
        public static string String343() => Cache[343] ?? Load(343, 5840, 2688);

        public static string String344() => Cache[344] ?? Load(344, 8528, 17);

        public static string String345() => Cache[345] ?? Load(345, 8545, 26);

        /// <summary>
        /// One byte at 8571, followed by another single byte for String347 at 8572. Each is decoded
        /// and cached on its own.
        /// </summary>
        public static string String346() => Cache[346] ?? Load(346, 8571, 1);

        public static string String347() => Cache[347] ?? Load(347, 8572, 1);

        public static string String348() => Cache[348] ?? Load(348, 8573, 6);

        public static string String349() => Cache[349] ?? Load(349, 8579, 4);

        public static string String350() => Cache[350] ?? Load(350, 8583, 12);

        public static string String351() => Cache[351] ?? Load(351, 8595, 11);

        public static string String352() => Cache[352] ?? Load(352, 8606, 3);

        public static string String353() => Cache[353] ?? Load(353, 8609, 28);

        public static string String354() => Cache[354] ?? Load(354, 8637, 7);

        public static string String355() => Cache[355] ?? Load(355, 8644, 15);

        public static string String356() => Cache[356] ?? Load(356, 8659, 3);

        public static string String357() => Cache[357] ?? Load(357, 8662, 8);

        public static string String358() => Cache[358] ?? Load(358, 8670, 4);

        /// <summary>
        /// String359 through String363 are all short, several of them a single byte: 8674, 8675,
        /// then three bytes at 8676, then 8679 and 8680. Each slot is filled independently on its
        /// first call.
        /// </summary>
        public static string String359() => Cache[359] ?? Load(359, 8674, 1);

        public static string String360() => Cache[360] ?? Load(360, 8675, 1);

        public static string String361() => Cache[361] ?? Load(361, 8676, 3);

        public static string String362() => Cache[362] ?? Load(362, 8679, 1);

        public static string String363() => Cache[363] ?? Load(363, 8680, 1);

        public static string String364() => Cache[364] ?? Load(364, 8681, 11);

        public static string String365() => Cache[365] ?? Load(365, 8692, 7);

        public static string String366() => Cache[366] ?? Load(366, 8699, 5);

        public static string String367() => Cache[367] ?? Load(367, 8704, 51);

        /// <summary>
        /// 120 bytes from 8755 cover 8755 to 8874, and String369 starts at 8875.
        /// </summary>
        public static string String368() => Cache[368] ?? Load(368, 8755, 120);

        public static string String369() => Cache[369] ?? Load(369, 8875, 12);

        /// <summary>
        /// 45 bytes from 8887 end at 8931, and String371 takes the next 45 bytes, from 8932 to
        /// 8976. Equal lengths still mean separate slices, separate slots and separate decodes.
        /// </summary>
        public static string String370() => Cache[370] ?? Load(370, 8887, 45);

        public static string String371() => Cache[371] ?? Load(371, 8932, 45);

        public static string String372() => Cache[372] ?? Load(372, 8977, 4);

        public static string String373() => Cache[373] ?? Load(373, 8981, 4);

        /// <summary>
        /// The last entry: 7 bytes from 8985 through 8991, which is why Data needs at least 8992
        /// bytes. Appending an entry means starting it at 8992, using slot index 375, and growing
        /// Cache to at least 376 slots.
        /// </summary>
        public static string String374() => Cache[374] ?? Load(374, 8985, 7);
    }
}
