/*
 * Lists employee roles Primary, Secondary and Assistant as 0, 1 and 2.
 */
using System.ComponentModel.DataAnnotations;

namespace SVModel
{
    public enum NEmployeeType
    {
        Primary,
        Secondary,
        Assistant 
    }
}
