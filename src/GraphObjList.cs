/*
 * A list of GraphObj that can also be searched by name, where the name is an item's RefObj when
 * that holds a string. Names are compared without case, and the first match wins. Move shifts an
 * item by a relative offset with clamping. Because GraphObj hit-tests and draws children in list
 * order, moving an item changes which child lies on top.
 */
using System.Collections.Generic;
using MelviRix.Platform;
using MelviRix.Data.Core;

namespace MelviRix.Graph.Core
{
    /// <summary>
    /// GraphObjリストクラス
    /// </summary>
    public class GraphObjList : List<GraphObj>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GraphObjList()
        {
        }

        /// <summary>
        /// インデクサ
        /// </summary>
        /// <param name="name">オブジェクト名</param>
        /// <returns>名前付きオブジェクト</returns>
        public GraphObj this[string name]
        {
            get
            {
                // Returns null when no item has the name instead of throwing.
                int index = IndexOfName(name);
                if (index >= 0)
                {
                    return base[index];
                }
                return null;
            }
        }

        /// <summary>
        /// 名前でインデクシング
        /// オブジェクトのRefObjメンバーが文字列の時その値を名前とみす。
        /// </summary>
        /// <param name="name">名前</param>
        /// <returns>インデックス</returns>
        public int IndexOfName (string name)
        {
            int i = 0;
            foreach(GraphObj o in this)
            {
                // Items whose RefObj is not a string are skipped. The comparison ignores case,
                // using the current culture.
                if (o.RefObj is string && string.Compare((string)o.RefObj, name, true) == 0)
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// リスト順の入れ替え
        /// </summary>
        /// <param name="index">移動対象オブジェクトindex</param>
        /// <param name="relativePos">移動位置(+:次以降の位置へ移動 -:前方へ移動）</param>
        /// <returns>移動後のオブジェクトindex;failad return -1</returns>
        public int Move(int index, int relativePos)
        {
            if (index < 0 || index >=  Count)
                return -1;
            GraphObj graph = base[index];

            // The new position is computed after removal. With 5 items, Move(1,2) removes the
            // item, leaving 4, and inserts it at index 3.
            RemoveAt(index);
            index += relativePos;
            if (index < 0)
                index = 0;
            // Offsets past either end are clamped: Move(4,5) puts the item last, and a large
            // negative offset puts it first. An index out of range returns -1 and leaves the list
            // unchanged.
            if (index > Count)
                index = Count;
            Insert(index, graph);
            return index;
        }

    }
}
