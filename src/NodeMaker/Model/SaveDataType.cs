/*
 * JSON save container holding Versi, which defaults to 2, the missions and a saved timestamp.
 */
using NodeMaker.Model;
using System;
using System.Collections.Generic;

namespace NodeMaker.Model
{
    public class SaveDataType
    {
        public int Versi = 2;
        public List<Mission> Missions { get; set; }
        public DateTime SavedDate { get; set; }
    }
}
