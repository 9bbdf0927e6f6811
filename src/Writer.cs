/*
 * Converts one JSON face file into comma-separated Morph and BoneMorph lines. The part index picks
 * the top-level array to read and the prefix for morph names. Each element of that array yields
 * one Morph line per face group, followed by one BoneMorph line per bone, carrying the bone path
 * and its position and rotation offsets scaled per axis.
 */
using System;
using System.IO;
using System.Globalization;
using Newtonsoft.Json;
using System.Numerics;
using Newtonsoft.Json.Linq;

namespace DerbyFacialConventor
{
    class Writer
    {
        public string Convent(string path, int Part, Vector3 TraScale, Vector3 RotScale)
        {
            string tag = "";
            string morphPrefix = "";
            // Any other Part value reuses case 0's key and prefix, but Part + 1 is still written
            // unchanged into the Morph lines.
            switch (Part)
            {
                case 0:
                    tag = "_eyebrowTarget";
                    morphPrefix = "Ebrow";
                    break;
                case 1:
                    tag = "_eyeTarget";
                    morphPrefix = "Eye";
                    break;
                case 2:
                    tag = "_mouthTarget";
                    morphPrefix = "Mouth";
                    break;

                default:
                    tag = "_eyebrowTarget";
                    morphPrefix = "Ebrow";
                    break;
            }


            string str = "";
            // This read sits outside the try, so a missing file throws to the caller instead of
            // returning an empty string.
            string text = File.ReadAllText(path);
            JObject o;
            try
            {
                o = JsonConvert.DeserializeObject(text) as JObject;
            }
            catch (JsonReaderException)
            {
                return "";
            }
            // A root that is valid JSON but not an object fails the as-cast and is rejected here.
            if(o == null)
            {
                return "";
            }
            var targets = o[tag] as JArray;
            if (targets == null)
            {
                return "";
            }

            for (int i = 0; i < targets.Count; i++)
            {

                var groups = (JArray)targets[i]["_faceGroupInfo"];
                for (int j = 0; j < groups.Count; j++)
                {
                    // The name is prefix_index, plus _R for the first group and _L for every later
                    // group when there is more than one. For example, Part 1, i = 3 with two
                    // groups gives "Eye_3_R", then "Eye_3_L".
                    str +=
                        "Morph," +
                        "\"" + morphPrefix + "_" + i + (groups.Count > 1 ? (j == 0 ? "_R" : "_L") : "") + "\"," +
                         "\"\"," +
                        Convert.ToString(Part + 1) + ",2\n";

                    var bones = (JArray)groups[j]["_trsArray"];
                    for (int l = 0; l < bones.Count; l++)
                    {
                        string bonePath = bones[l]["_path"].ToString();
                        Vector3 posOff;
                        posOff.X = Convert.ToSingle(bones[l]["_position"]["x"]);
                        posOff.Y = Convert.ToSingle(bones[l]["_position"]["y"]);
                        posOff.Z = Convert.ToSingle(bones[l]["_position"]["z"]);

                        Vector3 rotOff;
                        rotOff.X = Convert.ToSingle(bones[l]["_rotation"]["x"]);
                        rotOff.Y = Convert.ToSingle(bones[l]["_rotation"]["y"]);
                        rotOff.Z = Convert.ToSingle(bones[l]["_rotation"]["z"]);

                        // The scaling is per component: position (0.5, 2, 0) with TraScale (2, 1,
                        // 1) becomes (1, 2, 0).
                        posOff = new Vector3(posOff.X * TraScale.X, posOff.Y * TraScale.Y, posOff.Z * TraScale.Z);
                        rotOff = new Vector3(rotOff.X * RotScale.X, rotOff.Y * RotScale.Y, rotOff.Z * RotScale.Z);

                        // The name matches the Morph line written above, which ties this bone
                        // entry to it. Numbers use a decimal point whatever the culture.
                        str += "BoneMorph,"
                            + "\"" + morphPrefix + "_" + i + (groups.Count > 1 ? (j == 0 ? "_R" : "_L") : "") + "\","
                            + "\"" + bonePath + "\"," + posOff.X.ToString(CultureInfo.InvariantCulture) + "," +
                        posOff.Y.ToString(CultureInfo.InvariantCulture) + "," +
                        posOff.Z.ToString(CultureInfo.InvariantCulture) + "," +
                        rotOff.X.ToString(CultureInfo.InvariantCulture) + "," +
                        rotOff.Y.ToString(CultureInfo.InvariantCulture) + "," +
                        rotOff.Z.ToString(CultureInfo.InvariantCulture);
                        // Every line is followed by a newline except the last bone line of the
                        // file, unless the final target or group is empty.
                        if (!(i == targets.Count - 1 && j == groups.Count - 1 && l == bones.Count - 1))
                        {
                            str += "\n";
                        }
                    }
                }
            }
            return str;
        }
    }
}
