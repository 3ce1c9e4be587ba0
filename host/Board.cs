// The board as the screen shows it: the round and whose turn, the four players, the land's levels
// and owners, where the pieces stand and the card buttons of the player.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Reads the running game's state from the static fields of yindong, mapNum and store, and from
    /// the board's part objects, and turns it into text. Look adds one entry each for the round,
    /// every player, every piece, every land cell and the card buttons. The keys stay fixed while
    /// the values change, so Game can print only what differs from its last snapshot. Draw prints
    /// the map as a grid, one text line per map row. A land cell's level and owner are the StateNum
    /// of the k-th child of dipi and of biaojiTX, with k taken from mapNum.DFGCmapDP.
    /// </summary>
    static class Board
    {
        /// <summary>
        /// Eight glyphs, indexed in Draw by a tile's type state; index 1 is never read from here,
        /// since land cells are drawn apart.
        /// </summary>
        static readonly string[] Glyphs = { "起", "地", "问", "店", "衰", "财", "银", "狱" };

        /// <summary>
        /// Looks the part up by absolute path on every call, so it can only work while
        /// /JuqingManager/DFGC exists. Game checks that path before calling Look, and it calls Draw
        /// only after a Look.
        /// </summary>
        static UIStateToggleBtn Part(string part, int k)
        {
            return GameObject.Find("/JuqingManager/DFGC/" + part).transform.GetChild(k).GetComponent<UIStateToggleBtn>();
        }

        // (row,col) of the tile nearest to a piece.
        static string Tile(PackedSprite piece)
        {
            GameObject[] map = yindong.yind.map;
            Vector3 at = piece.transform.position - new Vector3(0, 40, -2);
            // Picks the map object closest to the offset piece position; OrderBy keeps the lowest
            // index on ties. The scan then returns the first non-empty cell, in row order, whose
            // DFGCmapSz holds that index. For example, when 12 is nearest and DFGCmapSz[2,5] is
            // 12, the result is (2,5).
            int l = Enumerable.Range(0, map.Length).OrderBy(i => Vector3.Distance(map[i].transform.position, at)).First();
            for (int o = 0; o < mapNum.mapGao; o++)
                for (int p = 0; p < mapNum.mapKuan; p++)
                    if (mapNum.DFGCmapGZ[o, p] != -1 && mapNum.DFGCmapSz[o, p] == l) return "(" + o + "," + p + ")";
            return "?";
        }

        static string Owner(int roleIndex)
        {
            // A roleIndex held by no player gives "-", which Draw's Substring(1) turns into an
            // empty owner mark.
            for (int i = 0; i < 4; i++) if (yindong.role[i].roleIndex == roleIndex) return "P" + i;
            return "-";
        }

        static string Cards(Role r)
        {
            // Counts above one get a suffix: three of card 2 read as its name followed by "x3".
            string[] cards = Enumerable.Range(0, 15).Where(i => r.arrayLProp[i] > 0)
                .Select(i => store.PropName[i] + (r.arrayLProp[i] > 1 ? "x" + r.arrayLProp[i] : "")).ToArray();
            return cards.Length > 0 ? string.Join(" ", cards) : "none";
        }

        public static void Look(Dictionary<string, string> now)
        {
            Role[] roles = yindong.role;
            now["round"] = "round " + yindong.Rounds + ", turn P" + yindong.indexPlayer + " " + roles[yindong.indexPlayer].roleName;
            for (int i = 0; i < 4; i++)
            {
                Role r = roles[i];
                now["player " + i] = "P" + i + " " + r.roleName + ": money " + r.GetMoney() + ", deposit " + r.GetDeposit() + ", cards " + Cards(r)
                    + (r.Prisonhh > 0 ? ", in prison " + r.Prisonhh : "") + (r.isGameOver ? ", bankrupt" : "");
                if (yindong.yind.player[i] != null) now["piece " + i] = "P" + i + " at " + Tile(yindong.yind.player[i]);
            }
            for (int o = 0; o < mapNum.mapGao; o++)
                for (int p = 0; p < mapNum.mapKuan; p++)
                {
                    if (mapNum.DFGCmapGZ[o, p] != 1) continue;
                    int level = Part("dipi", mapNum.DFGCmapDP[o, p]).StateNum, owner = Part("biaojiTX", mapNum.DFGCmapDP[o, p]).StateNum;
                    // A biaojiTX state of 9 means no owner; any other state is matched to a player
                    // slot by roleIndex.
                    now["land " + o + "," + p] = "land (" + o + "," + p + "): level " + level + ", owner " + (owner == 9 ? "none" : Owner(owner));
                }
            IEnumerable<string> buttons = Game.VisibleObjects().Where(g => g.name.StartsWith("prop") && g.GetComponent<UIButton>() != null).Select(g => g.name);
            now["cards"] = "card buttons: " + string.Join(" ", buttons);
        }

        public static void Draw(TextWriter output)
        {
            GameObject[] map = yindong.yind.map;
            for (int o = 0; o < mapNum.mapGao; o++)
            {
                string row = "";
                for (int p = 0; p < mapNum.mapKuan; p++)
                {
                    if (mapNum.DFGCmapGZ[o, p] == -1) { row += "    "; continue; }
                    int type = map[mapNum.DFGCmapSz[o, p]].GetComponentInChildren<UIStateToggleBtn>().StateNum;
                    if (type != 1) { row += Glyphs[type] + "  "; continue; }
                    int k = mapNum.DFGCmapDP[o, p], owner = Part("biaojiTX", k).StateNum;
                    // A land cell is the land glyph, then the owner's slot digit or "-", then the
                    // level, so owner P2 at level 1 gives 地21.
                    row += "地" + (owner == 9 ? "-" : Owner(owner).Substring(1)) + Part("dipi", k).StateNum;
                }
                output.WriteLine(row.TrimEnd());
            }
        }
    }
}
