/*
 * Builds a list of name and command string pairs. The constructor seeds it with one pair carrying
 * the template name. ReadTemplateFile appends one pair per S_Command_Record element in an XML
 * file. TemplateCommands hands out that same list, so reading a second file adds to the first.
 */
using System.Collections.Generic;
using System.Xml ;

namespace TelneRio 
{
    /// <summary>
    /// One name and command pair; both start as empty strings.
    /// </summary>
    public class XmlCommand
    {
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public XmlCommand()
        {
            _name = "";
            _command = "";
        }

        private string _name;
        private string _command; 
    }

class XmlTemplateReader
    {
        private XmlReader _templateData;
        private List<XmlCommand> _templateCommands;

        /// <summary>
        /// The list's first entry holds the template name under the name Template_Name.
        /// </summary>
        public XmlTemplateReader( string templateName )
        {
            _templateCommands = new List<XmlCommand>();
            XmlCommand cmd = new XmlCommand();
            cmd.Name = "Template_Name";
            cmd.Command = templateName;
            _templateCommands.Add( cmd ) ;
        }

        public List<XmlCommand> TemplateCommands 
        {
            get
            {
                // The live list is returned, not a copy.
                return ( _templateCommands ); 
            }
        }

        public void ReadTemplateFile( string path )
        {
            // A missing file throws here, before the try is entered; malformed XML throws inside
            // it, and the reader is still closed.
            _templateData = XmlReader.Create( path ); 

            try
            {
                // Each record is read as a subtree, so a Name or Command_String that is missing is
                // never looked for in the next record, and elements need no whitespace between them.
                while ( _templateData.ReadToFollowing( "S_Command_Record" ) )
                {
                    XmlCommand tempCmd = new XmlCommand();
                    XmlReader record = _templateData.ReadSubtree();
                    while ( record.Read() )
                    {
                        if ( record.IsStartElement( "Name" ) )
                        {
                            tempCmd.Name = record.ReadElementContentAsString();
                        }

                        if ( record.IsStartElement( "Command_String" ) )
                        {
                            tempCmd.Command = record.ReadElementContentAsString();
                        }
                    }
                    record.Close();
                    // A record with neither element is still added, with an empty name and
                    // command.
                    _templateCommands.Add(tempCmd);
                }
            }
            finally
            {
                _templateData.Close();
            }
        }
    }

}
