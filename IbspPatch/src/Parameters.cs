/*
 * Splits the raw arguments into recognised Parameter objects plus a flag for anything
 * unrecognised, so the caller can reject bad input before acting.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace IbspPatch
{
    public class Parameters
    {
        private readonly ReadOnlyCollection<Parameter> parameters;
        private readonly bool hasUnknownParameter;

        public Parameters( IEnumerable<string> parameterStrings )
        {
            var paramList = new List<Parameter>();

            foreach ( string str in parameterStrings ) {

                var param = Parameter.Get( str );

                // An unknown string only sets the flag and is dropped. Known ones keep their
                // order, and duplicates are kept.
                if ( param == null )
                {
                    this.hasUnknownParameter = true;
                }
                else
                {
                    paramList.Add( param );
                }
            }

            this.parameters = new ReadOnlyCollection<Parameter>( paramList );
        }

        public bool HasUndefinedParameter()
        {
            return this.hasUnknownParameter;
        }

        public bool Contains( Parameter param )
        {
            // Default reference equality is enough here, since each switch exists as exactly one
            // Parameter instance.
            return this.parameters.Contains( param );
        }
    }
}
