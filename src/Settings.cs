/*
 * Holds the player's options and moves them between two forms: a single semicolon-separated text
 * line kept in settings.dat inside a storage container, and a fixed sequence of values for network
 * packets. Encode and Decode must agree on the nine fields and their order, and so must Write and
 * Read. Save writes the encoded line followed by a blank line, and Load reads lines until a blank
 * one or the end of the file, decoding each. Errors in the other methods are caught and traced
 * rather than thrown.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace AvatarQuiz
{
    public class Settings
    {
        /// <summary>
        /// Volumes are stored as percentages, matching the ScreenManager volume setters, which
        /// divide by 100.
        /// </summary>
        public float SFXVolume = 50;
        public float MusicVolume = 20;
        public bool RemoteVibrate = true;
        /// <summary>
        /// Entries are comma-separated, and positions put ~ between x,y pairs, so neither clashes
        /// with the ; that Encode places between fields.
        /// </summary>
        public string ButtonConfig = "X,Y,A,B";
        public string ButtonPositions = "535,460~685,460~535,605~685,605";
        public bool AIActive = true;
        public bool AdvertActive = true;

        public float Width;
        public float Height;
        /// <summary>
        /// Set by Load as soon as settings.dat exists, even if no line in it decoded.
        /// </summary>
        public bool Loaded;

        /// <summary>
        /// Bools encode as True or False and floats in the current culture's format, which
        /// bool.Parse and float.Parse in Decode read back.
        /// </summary>
        public string Encode()
        {
            return (Width + ";" + Height + ";" + SFXVolume + ";" +
                    MusicVolume + ";" + RemoteVibrate + ";" +
                    ButtonConfig + ";" + ButtonPositions + ";" + 
                    AIActive + ";" + AdvertActive);
        }

        public bool Decode(string str)
        {
            try
            {
                if (str == null) return false;

                string[] elements = str.Split(';');

                // Exactly nine fields are required, so a line with an extra ; inside a string
                // field is rejected.
                if (elements.Length != 9)
                    return false;

                // Fields are assigned as they parse, so a failure partway leaves the earlier
                // fields updated and the rest unchanged.
                Width = float.Parse(elements[0]);
                Height = float.Parse(elements[1]);
                SFXVolume = float.Parse(elements[2]);
                MusicVolume = float.Parse(elements[3]);
                RemoteVibrate = bool.Parse(elements[4]);
                ButtonConfig = elements[5];
                ButtonPositions = elements[6];
                AIActive = bool.Parse(elements[7]);
                AdvertActive = bool.Parse(elements[8]);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Error Decoding Settings: {0}", e.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The order must match Read field for field, since the packet carries no names.
        /// </summary>
        public bool Write(PacketWriter wr)
        {
            try
            {
                wr.Write(Width);
                wr.Write(Height);
                wr.Write(SFXVolume);
                wr.Write(MusicVolume);
                wr.Write(RemoteVibrate);
                wr.Write(ButtonConfig);
                wr.Write(ButtonPositions);
                wr.Write(AIActive);
                wr.Write(AdvertActive);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Error Writing Settings: {0}", e.Message));
                return false;
            }
            return true;
        }

        public bool Read(PacketReader rd)
        {
            try
            {
                Width = rd.ReadSingle();
                Height = rd.ReadSingle();
                SFXVolume = rd.ReadSingle();
                MusicVolume = rd.ReadSingle();
                RemoteVibrate = rd.ReadBoolean();
                ButtonConfig = rd.ReadString();
                ButtonPositions = rd.ReadString();
                AIActive = rd.ReadBoolean();
                AdvertActive = rd.ReadBoolean();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Error Reading Settings: {0}", e.Message));
                return false;
            }

            return true;
        }

        public void Load(StorageDevice storage_, string titleName_)
        {
            try
            {
                // Any exception, from opening the container to reading the file, is caught below
                // and only traced.
                using (StorageContainer container = storage_.OpenContainer(titleName_))
                {
                    string filename = Path.Combine(container.Path, "settings.dat");

                    if (File.Exists(filename))
                    {
                        using (StreamReader str = new StreamReader(filename))
                        {
                            // Stops at the blank line that Save writes after the data. Each
                            // earlier line is decoded in turn, so a later valid line overrides an
                            // earlier one.
                            while (!str.EndOfStream)
                            {
                                string l = str.ReadLine();

                                if (l == "")
                                {
                                    break;
                                }

                                this.Decode(l);
                            }
                        }
                        Loaded = true;
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", e.Message, DateTime.Now));
            }
        }

        public void Save(StorageDevice storage_, string titleName_)
        {
            try
            {
                using (StorageContainer container = storage_.OpenContainer(titleName_))
                {
                    // Save Locals
                    string filename = Path.Combine(container.Path, "settings.dat");
                    // This StreamWriter constructor replaces any existing file, so only the latest
                    // settings remain.
                    using (StreamWriter str = new StreamWriter(filename))
                    {
                        string l = Encode();
                        if (l != null && l != "")
                            str.WriteLine(l);
                        // The blank line ends the data for Load's reader loop.
                        str.WriteLine();
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", e.Message, DateTime.Now));
            }

        }

    }

}
