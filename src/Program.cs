/*
 * Parses the first argument as a command and either shows one dialog, whose built command bytes
 * are printed as space-separated hex once it closes with OK, or runs a serial job against the
 * panel port named in the arguments. Run dispatches on args[0]. The command-building jobs go
 * through Print, which reads the result only after ShowDialog returns OK, while get and send go
 * through Helper.FileHandler to load or save a project. Hex and FromHex convert between the
 * printed form and bytes, so a stored command printed by one run can be passed back to lamp or
 * serial. Main turns the outcome into the exit code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TelneRio
{
    /// <summary>
    /// Start: one command a job. It opens that job's dialog, or runs that panel job, prints the
    /// result on standard output and exits 0 on OK, 1 on Cancel or failure.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// File dialog filter handed to Helper.FileHandler by both get and send, so only .tkp
        /// project files are offered.
        /// </summary>
        private const string PROJECT_FILTER = "Project files (*.tkp)|*.tkp";

        /// <summary>
        /// Printed for an unknown command and, through Main, whenever a missing argument makes an
        /// array index fail; square brackets mark optional arguments.
        /// </summary>
        private const string USAGE =
            "usage: TelneRio button <number> [press|release]\n" +
            "       TelneRio goto <page>\n" +
            "       TelneRio lamp <number> [stored lamp command as hex]\n" +
            "       TelneRio serial [stored block as hex] [template.xml ...]\n" +
            "       TelneRio page <page> <title> <scheme id> <project folder>\n" +
            "       TelneRio bitmaps|fonts <library folder> <project folder> [name ...]\n" +
            "       TelneRio status|get|clear <port>\n" +
            "       TelneRio send <port> <CONFIG|SPLASH|BITMAP|FONT|ROM> [file] [version]";

        /// <summary>
        /// Windows Forms dialogs, including the file dialogs opened through Helper.FileHandler,
        /// need a single-threaded apartment on the main thread.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            try
            {
                // Any false from Run, whether Cancel, a failed send or an unknown command, becomes
                // exit code 1.
                return Run(args) ? 0 : 1;
            }
            catch (Exception ex)
            {
                // Reading an argument that is not there throws IndexOutOfRangeException, so a
                // short command line prints the usage; every other failure, such as a bad number
                // for int.Parse, prints only its message.
                Console.Error.WriteLine(ex is IndexOutOfRangeException ? USAGE : "Error: " + ex.Message);
                return 1;
            }
        }

        internal static bool Run(string[] args)
        {
            // With no arguments at all, args[0] throws here and Main prints the usage.
            switch (args[0])
            {
                case "button":
                    ButtonCommandStates state = ButtonCommandStates.None;
                    // Without a third argument the state stays None; any third word other than
                    // release means Press, so press and any other word behave alike.
                    if (args.Length > 2)
                    {
                        state = args[2] == "release" ? ButtonCommandStates.Release : ButtonCommandStates.Press;
                    }
                    // The last argument false makes this the button form; goto passes true to get
                    // the page form from the same class.
                    ButtonCommand button = new ButtonCommand(args[1], state, false);
                    // The lambda delays reading CommandStream until the dialog has closed with OK,
                    // because the stream is built when the dialog saves.
                    return Print(button, () => button.CommandStream);

                case "goto":
                    ButtonCommand gotoPage = new ButtonCommand(args[1], ButtonCommandStates.None, true);
                    return Print(gotoPage, () => gotoPage.CommandStream);

                case "lamp":
                    return Lamp(args);

                case "serial":
                    return Serial(args);

                case "page":
                    return Page(args);

                case "bitmaps":
                case "fonts":
                    // args[0] == "fonts" switches the same dialog to fonts; each chosen item is
                    // printed afterwards as name, ID and data length.
                    BitmapSelection selection = new BitmapSelection(args[1], args[2], args[0] == "fonts", new Hashtable());
                    // Names after the project folder are the project's list; only the names are read.
                    selection.LoadBitmapData(new ArrayList(args.Skip(3).Select(name => new BitmapItem(name, 0, null)).ToArray()));
                    if (selection.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                    foreach (BitmapItem item in selection.BitmapData)
                    {
                        Console.WriteLine(item.Name + " " + item.ID + " " + item.Data.Length);
                    }
                    return true;

                case "status":
                    // The dialog's result is ignored, so this job returns true once the dialog
                    // closes.
                    new Status(new SerialSetup { Port = args[1] }).ShowDialog();
                    return true;

                case "get":
                    return Get(new SerialSetup { Port = args[1] });

                case "send":
                    return Send(args);

                case "clear":
                    // Clearing sends no data, so the loader is built with null.
                    return new Loader(null).ClearConfig(new SerialSetup { Port = args[1] });
            }

            // Unknown commands fall out of the switch to here.
            Console.Error.WriteLine(USAGE);
            return false;
        }

        private static bool Lamp(string[] args)
        {
            // The lamp number is decimal text; below, each of its two digits goes into one nibble
            // of the target byte.
            int number = int.Parse(args[1]);
            // Stored hex may arrive split over several arguments, as Hex prints it with spaces;
            // they are joined and FromHex drops the spaces. With none, three zero bytes make the
            // code byte 0, so neither branch below runs and the dialog opens blank.
            byte[] stored = args.Length > 2 ? FromHex(string.Concat(args.Skip(2))) : new byte[3];
            byte seconds = 0;
            ushort color = 0;

            // A stored command is 4C code target, then the seconds of a blink or the colour of a
            // colour command.
            if (stored[1] == 0x42)
            {
                // Byte 3 is read only for a blink command; a stored block with code 0x42 but only
                // three bytes throws IndexOutOfRangeException, which Main reports as the usage.
                seconds = stored[3];
            }
            else if (stored[1] == 0x43)
            {
                // The colour is a big-endian word in bytes 3 and 4, so stored bytes FC 08 give
                // 0xFC08.
                color = Helper.BytesToWord(stored, 3);
            }

            // Lamp 23 becomes (2 << 4) | 3 = 0x23, the target byte the command carries; the stored
            // code and group byte reopen the dialog as saved.
            LampCommand lamp = new LampCommand((byte)((number / 10) << 4 | (number % 10)), "1", stored[1], stored[2], seconds, color, new Hashtable());
            return Print(lamp, () => lamp.CommandStream);
        }

        private static bool Serial(string[] args)
        {
            // Arguments ending in .xml, in any letter case, are template files; all the others are
            // joined as the stored block's hex.
            string[] templates = args.Skip(1).Where(a => a.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)).ToArray();
            string stored = string.Concat(args.Skip(1).Where(a => !templates.Contains(a)));
            List<XmlCommand> commands = null;

            if (templates.Length > 0)
            {
                // The reader is named after the first template's file name, and every template's
                // records follow in argument order.
                XmlTemplateReader reader = new XmlTemplateReader(Path.GetFileName(templates[0]));
                foreach (string template in templates)
                {
                    reader.ReadTemplateFile(template);
                }
                // Left null without templates, which leaves the dialog's command list disabled.
                commands = reader.TemplateCommands;
            }

            SerialCommand serial = new SerialCommand(commands, true, 0);
            if (stored.Length > 0)
            {
                // Only when hex was given; otherwise the dialog opens empty.
                serial.LoadSerialCommand(FromHex(stored), true);
            }
            return Print(serial, () => serial.CommandStream);
        }

        private static bool Page(string[] args)
        {
            List<SchemeItem> schemes = new List<SchemeItem>();
            // Every .sch file in the project folder becomes one scheme the dialog can choose.
            foreach (string file in Directory.GetFiles(args[4], "*.sch"))
            {
                // The ID comes from the "name_<id>.sch" suffix, as Helper.FindResourceFile reads it.
                string[] parts = Path.GetFileName(file).Split('_', '.');
                // blue_300.sch splits into blue, 300 and sch, so the part before the extension
                // gives 300; only the exact name default.sch gets 0, and any other name without a
                // numeric suffix throws FormatException.
                short id = Path.GetFileName(file) == "default.sch" ? (short)0 : short.Parse(parts[parts.Length - 2]);
                schemes.Add(new SchemeItem(id, file));
            }

            // GetSchemeIndex gives -1 for a scheme ID the folder lacks, and the dialog then
            // refuses to save.
            pt_dialog page = new pt_dialog(int.Parse(args[1]), args[2], Helper.GetSchemeIndex(schemes, short.Parse(args[3])), schemes);
            // On OK three lines go out: the pre-stream printed by Print, then the command stream,
            // then the title, which the tests show empty when the title was left as Page Title.
            if (!Print(page, () => page.GetCommandPreStream()))
            {
                return false;
            }
            Console.WriteLine(Hex(page.CommandStream));
            Console.WriteLine(page.Title);
            return true;
        }

        private static bool Get(SerialSetup setup)
        {
            GetConfig getConfig = new GetConfig(setup);
            if (getConfig.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            // An empty last file makes FileHandler carry the schemes and splash from the data
            // folder's Default project, here the working folder; without the panel's script the
            // project's script is the Default project's too.
            string path = Environment.CurrentDirectory;
            string lastFile = "";
            // If the Default project file is missing, ReadAllBytes throws and Main prints the
            // error.
            byte[] config = getConfig.ConfigData ?? File.ReadAllBytes(Path.Combine(path, "Default", "Default.tkp"));
            byte[] bitmaps = getConfig.BitmapData;
            // FileHandler writes the project from config and bitmaps and sets lastFile to the
            // project file written; false ends the job without touching splash or fonts.
            if (!Helper.FileHandler(ref path, PROJECT_FILTER, ref lastFile, ref config, ref bitmaps, true, true))
            {
                return false;
            }

            // The splash and fonts go beside the project file FileHandler wrote, not into the
            // working folder.
            string folder = Path.GetDirectoryName(lastFile);
            if (getConfig.SplashData != null)
            {
                File.WriteAllBytes(Path.Combine(folder, "splash.spl"), getConfig.SplashData);
            }
            if (getConfig.FontData != null)
            {
                File.WriteAllBytes(Path.Combine(folder, "fonts.bin"), getConfig.FontData);
            }
            // The project file's path is the job's output.
            Console.WriteLine(lastFile);
            return true;
        }

        private static bool Send(string[] args)
        {
            // Enum.Parse takes the destination name exactly as written in the usage; an unknown
            // name throws ArgumentException and Main prints its message.
            Loader.Destination destination = (Loader.Destination)Enum.Parse(typeof(Loader.Destination), args[2]);
            byte[] data = null;

            // A version can be given only after a file, because args[4] is read only when args[3]
            // exists.
            if (args.Length > 3)
            {
                data = File.ReadAllBytes(args[3]);
            }
            else
            {
                // CONFIG and BITMAP send the .tkp or the .tkb of a project picked in a dialog.
                string path = Environment.CurrentDirectory;
                string lastFile = "";
                byte[] config = null;
                byte[] bitmaps = null;
                if (!Helper.FileHandler(ref path, PROJECT_FILTER, ref lastFile, ref config, ref bitmaps, false, false))
                {
                    return false;
                }
                // BITMAP sends the project's .tkb bytes; every other destination, SPLASH, FONT and
                // ROM included, gets the .tkp bytes.
                data = destination == Loader.Destination.BITMAP ? bitmaps : config;
            }

            Loader loader = new Loader(data);
            // Without a version argument, 0 is passed.
            if (!loader.LoaderInitialize(new SerialSetup { Port = args[1] }, args.Length > 4 ? int.Parse(args[4]) : 0))
            {
                return false;
            }
            bool sent = loader.DownloadStream(destination);
            // The port is closed whether or not the download succeeded.
            loader.LoaderClose();
            if (sent)
            {
                // Only a successful send prints the destination and byte count.
                Console.WriteLine(destination + " " + data.Length + " bytes");
            }
            return sent;
        }

        private static bool Print(Form form, Func<byte[]> result)
        {
            // Cancel or closing the dialog returns false before the result is read.
            if (form.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            Console.WriteLine(Hex(result()));
            return true;
        }

        private static string Hex(byte[] data)
        {
            // BitConverter gives 4C-42-23, and the dashes become spaces, a form lamp and serial
            // accept back; a null stream prints an empty line.
            return data == null ? "" : BitConverter.ToString(data).Replace('-', ' ');
        }

        private static byte[] FromHex(string hex)
        {
            // Spaces are dropped first, so "4C 42 23" and "4C4223" give the same three bytes; an
            // odd trailing digit is ignored because the length is halved down, and a pair that is
            // not hex throws FormatException.
            hex = hex.Replace(" ", "");
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return data;
        }
    }
}
