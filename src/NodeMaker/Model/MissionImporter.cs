/*
 * Parses mission JSON into SaveDataType with Json.NET and returns only its Missions list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

using NodeMaker.Utility;

namespace NodeMaker.Model
{
    public static class MissionImporter
    {
        public static List<Mission> GetMissionData(string missionJson)
        {
            var data = JsonConvert.DeserializeObject<SaveDataType>(missionJson);
            return data.Missions;


        }

    }
}
