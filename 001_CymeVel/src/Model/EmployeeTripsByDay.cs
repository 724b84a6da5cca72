/*
 * Declares an empty internal class with no members.
 */
using SVModel;
using System.Windows;

namespace CymeVel.Model
{
    class EmployeeTripsByDay
    {
    }
}
