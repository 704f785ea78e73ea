/*
 * Reads key=value lines from a text file into a string dictionary, skipping empty lines and lines
 * that start with ;, # or '.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Lanrolor
{
    public class PropertiesFile
    {
        public PropertiesFile()
        {
        }

        public IDictionary getProps(string propsFilename)
        {
            var d = new Dictionary<string, string>();
            foreach (var row in File.ReadAllLines(propsFilename)) // a linequeue would be more efficient here .....
            {
                if ((!string.IsNullOrEmpty(row)) &&
                    (!row.StartsWith(";")) &&
                        (!row.StartsWith("#")) &&
                            (!row.StartsWith("'")) &&
                                (row.Contains('=')))
                {
                    // Only the first = splits the line, so a=b=c yields key a and value b=c. One
                    // surrounding pair of matching quotes is removed, so "x y" becomes x y. A
                    // repeated key makes Dictionary.Add throw ArgumentException.
                    var index = row.IndexOf('=');
                    var key = row.Substring(0, index).Trim();
                    var value = row.Substring(index + 1).Trim();
                    if (value.Length > 1 && ((value.StartsWith("\"") && value.EndsWith("\"")) || (value.StartsWith("'") && value.EndsWith("'"))))
                    {
                        value = value.Substring(1, value.Length - 2);
                    }
                    d.Add(key, value);
                }
            }
            return d;
        }
    }
}
