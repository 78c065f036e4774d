/*
 * Keeps a closed set of known command-line switches and looks them up by exact text.
 */
using System.Collections.Generic;

namespace IbspPatch
{
    public sealed class Parameter
    {
        /// <summary>
        /// Must stay declared before NIG. Static initializers run in text order, and the
        /// constructor adds to this list, which would otherwise still be null.
        /// </summary>
        static readonly List<Parameter> values = new List<Parameter>();

        public static readonly Parameter NIG = new Parameter( "-NIG" );

        public readonly string Str;

        Parameter( string parameterString )
        {
            this.Str = parameterString;
            values.Add( this );
        }

        public static Parameter Get( string parameterString )
        {
            // Case-sensitive match that returns null for unknown text, for example "-nig".
            return values.Find( x => x.Str == parameterString );
        }
    }
}
