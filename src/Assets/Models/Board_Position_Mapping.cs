/*
 * Supplies a fixed table of 51 rows, Ids 0 to 50, each pairing an Id with one number per colour
 * and a star flag. Mapping_List builds a fresh list on every call, so a caller that edits the
 * result does not change what later callers get.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Assets.Models;
using Assets.Helper;
using UnityEngine.Networking;
namespace Assets.Models
{
    public class Board_Position_Mapping
    {
        /// <summary>
        /// Each row sits at the list index equal to its Id, so list[id] finds the same row as a
        /// search by Id.
        /// </summary>
        public static List<List_Key> Mapping_List()
        {
            // Red equals Id for Ids 0 to 27. Green runs 26 ahead of Id and Blue 13 ahead, and each
            // wraps back to 1: Id 26 gives Green 52 and Id 27 gives Green 1, while Id 38 gives
            // Blue 51 and Id 39 gives Blue 1.
            var List = new List<List_Key>
            {
                new List_Key{Id=0,Red=0,Green=26,Blue=13,Yellow=40,IsStar=true},
                new List_Key{Id=1,Red=1,Green=27,Blue=14,Yellow=41,IsStar=false},
                new List_Key{Id=2,Red=2,Green=28,Blue=15,Yellow=41,IsStar=false},
                new List_Key{Id=3,Red=3,Green=29,Blue=16,Yellow=41,IsStar=false},
                new List_Key{Id=4,Red=4,Green=30,Blue=17,Yellow=41,IsStar=false},
                new List_Key{Id=5,Red=5,Green=31,Blue=18,Yellow=41,IsStar=false},
                new List_Key{Id=6,Red=6,Green=32,Blue=19,Yellow=41,IsStar=false},
                new List_Key{Id=7,Red=7,Green=33,Blue=20,Yellow=41,IsStar=false},
                new List_Key{Id=8,Red=8,Green=34,Blue=21,Yellow=41,IsStar=true},
                new List_Key{Id=9,Red=9,Green=35,Blue=22,Yellow=41,IsStar=false},
                new List_Key{Id=10,Red=10,Green=36,Blue=23,Yellow=41,IsStar=false},
                new List_Key{Id=11,Red=11,Green=37,Blue=24,Yellow=41,IsStar=false},
                new List_Key{Id=12,Red=12,Green=38,Blue=25,Yellow=41,IsStar=false},
                new List_Key{Id=13,Red=13,Green=39,Blue=26,Yellow=41,IsStar=true},
                new List_Key{Id=14,Red=14,Green=40,Blue=27,Yellow=41,IsStar=false},
                new List_Key{Id=15,Red=15,Green=41,Blue=28,Yellow=41,IsStar=false},
                new List_Key{Id=16,Red=16,Green=42,Blue=29,Yellow=41,IsStar=false},
                new List_Key{Id=17,Red=17,Green=43,Blue=30,Yellow=41,IsStar=false},
                new List_Key{Id=18,Red=18,Green=44,Blue=31,Yellow=41,IsStar=false},
                new List_Key{Id=19,Red=19,Green=45,Blue=32,Yellow=41,IsStar=false},
                new List_Key{Id=20,Red=20,Green=46,Blue=33,Yellow=41,IsStar=false},
                new List_Key{Id=21,Red=21,Green=47,Blue=34,Yellow=41,IsStar=true},
                new List_Key{Id=22,Red=22,Green=48,Blue=35,Yellow=41,IsStar=false},
                new List_Key{Id=23,Red=23,Green=49,Blue=36,Yellow=41,IsStar=false},
                new List_Key{Id=24,Red=24,Green=50,Blue=37,Yellow=41,IsStar=false},
                new List_Key{Id=25,Red=25,Green=51,Blue=38,Yellow=41,IsStar=false},
                new List_Key{Id=26,Red=26,Green=52,Blue=39,Yellow=41,IsStar=true},
                new List_Key{Id=27,Red=27,Green=1,Blue=40,Yellow=41,IsStar=false},
                new List_Key{Id=28,Red=29,Green=2,Blue=41,Yellow=41,IsStar=false},
                new List_Key{Id=29,Red=30,Green=3,Blue=42,Yellow=41,IsStar=false},
                new List_Key{Id=30,Red=31,Green=4,Blue=43,Yellow=41,IsStar=false},
                new List_Key{Id=31,Red=32,Green=5,Blue=44,Yellow=41,IsStar=false},
                new List_Key{Id=32,Red=33,Green=6,Blue=45,Yellow=41,IsStar=false},
                new List_Key{Id=33,Red=34,Green=7,Blue=46,Yellow=41,IsStar=false},
                new List_Key{Id=34,Red=35,Green=8,Blue=47,Yellow=41,IsStar=false},
                new List_Key{Id=35,Red=36,Green=9,Blue=48,Yellow=41,IsStar=true},
                new List_Key{Id=36,Red=37,Green=10,Blue=49,Yellow=41,IsStar=false},
                new List_Key{Id=37,Red=38,Green=11,Blue=50,Yellow=41,IsStar=false},
                new List_Key{Id=38,Red=39,Green=12,Blue=51,Yellow=41,IsStar=false},
                new List_Key{Id=39,Red=40,Green=13,Blue=1,Yellow=41,IsStar=false},
                new List_Key{Id=40,Red=41,Green=14,Blue=2,Yellow=41,IsStar=true},
                new List_Key{Id=41,Red=42,Green=15,Blue=3,Yellow=41,IsStar=false},
                new List_Key{Id=42,Red=43,Green=16,Blue=4,Yellow=41,IsStar=false},
                new List_Key{Id=43,Red=44,Green=17,Blue=5,Yellow=41,IsStar=false},
                new List_Key{Id=44,Red=45,Green=18,Blue=6,Yellow=41,IsStar=false},
                new List_Key{Id=45,Red=46,Green=19,Blue=7,Yellow=41,IsStar=false},
                new List_Key{Id=46,Red=47,Green=20,Blue=8,Yellow=41,IsStar=true},
                new List_Key{Id=47,Red=48,Green=21,Blue=9,Yellow=41,IsStar=false},
                new List_Key{Id=48,Red=49,Green=22,Blue=10,Yellow=41,IsStar=false},
                new List_Key{Id=49,Red=50,Green=23,Blue=11,Yellow=41,IsStar=false},
                new List_Key{Id=50,Red=51,Green=24,Blue=12,Yellow=41,IsStar=false},
            };
            // The list is built anew on every call, 51 objects each time, so each repeated lookup
            // pays that cost again.
            return List;
        }

    }
    /// <summary>
    /// One table row. The initializers set each property by name, so the declaration order here
    /// does not matter, and any colour a row leaves unset would read 0.
    /// </summary>
    public class List_Key
    {
        public int Id { get; set; }
        public int Red { get; set; }
        public int Green { get; set; }
        public int Yellow { get; set; }
        public int Blue { get; set; }
        public bool IsStar { get; set; }
    }
}
