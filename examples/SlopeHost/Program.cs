// Example host: runs a reinforcement add-in the way the slope analysis does. It loads the add-in,
// sets the properties given, shows the [Label]ed ones, calls Initialize() and asks for the forces.
using Ixtador;
using Ixtador.Slope.Reinforcement;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

// At least the add-in path and the class name are needed. Exit code 2 marks bad usage or bad
// arguments.
if (args.Length < 2)
{
    Console.Error.WriteLine("usage: SlopeHost <add-in dll> <class full name> [Property=Value ...] [--begin x,y] [--end x,y] [--intersect x,y] [--base-angle degrees]");
    return 2;
}

// Passing true makes GetType throw when the class isn't in the assembly. The cast below throws if
// the class doesn't derive from ReinfImpl.
Type type = Assembly.LoadFrom(args[0]).GetType(args[1], true);
var reinforcement = (ReinfImpl)Activator.CreateInstance(type);
// Each row is x, y: row 0 is intersect (4, 0), row 1 is begin (0, 0) and row 2 is end (10, 0).
var points = new Matrix(new double[,] { { 4, 0 }, { 0, 0 }, { 10, 0 } });
double baseAngle = 30;
// An option's index here is the row of points it overwrites, so this order must match the rows
// above.
string[] options = { "--intersect", "--begin", "--end" };

for (int i = 2; i < args.Length; ++i)
{
    string given = args[i];
    try
    {
        int row = Array.IndexOf(options, args[i]);
        if (row >= 0)
        {
            // For example, --begin 1.5,2 consumes the next argument and sets row 1 to (1.5, 2). A
            // missing value, or one with a single number, gives IndexOutOfRangeException, which is
            // caught below.
            double[] xy = args[++i].Split(',').Select(text => double.Parse(text, CultureInfo.InvariantCulture)).ToArray();
            points[row, 0] = xy[0];
            points[row, 1] = xy[1];
        }
        else if (args[i] == "--base-angle")
            baseAngle = double.Parse(args[++i], CultureInfo.InvariantCulture);
        else
        {
            // This splits at the first '=' only, so Name=a=b sets Name to a=b.
            string[] nameValue = args[i].Split('=', 2);
            PropertyInfo property = type.GetProperty(nameValue[0]);
            if (property == null || !property.CanWrite || nameValue.Length < 2)
                throw new ArgumentException($"{type.Name} has no settable property {nameValue[0]}");
            Type propertyType = property.PropertyType;
            // Enums parse from a member name or number. Other types go through Convert with the
            // invariant culture, so decimals take a dot.
            object value = propertyType.IsEnum
                ? Enum.Parse(propertyType, nameValue[1])
                : Convert.ChangeType(nameValue[1], propertyType, CultureInfo.InvariantCulture);
            property.SetValue(reinforcement, value);
        }
    }
    catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
    {
        // given keeps the option itself, because i may already point at its value when parsing
        // fails.
        Console.Error.WriteLine($"{given}: {e.Message}");
        return 2;
    }
}

// Returns null when the member has no [Label]; the loop below uses that to skip unlabeled
// properties.
static string Label(MemberInfo member) => member.GetCustomAttribute<LabelAttribute>()?.Label;

Console.WriteLine(Label(type) ?? type.Name);
foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
{
    if (Label(property) == null)
        continue;
    object value = property.GetValue(reinforcement);
    // An enum value shows its member's [Label] when it has one, and otherwise its name.
    string shown = value is Enum ? Label(value.GetType().GetField(value.ToString())) ?? value.ToString() : Convert.ToString(value, CultureInfo.InvariantCulture);
    Console.WriteLine($"  {Label(property)}: {shown}");
}

try
{
    // Reflection wraps whatever Initialize throws in a TargetInvocationException, hence
    // InnerException below. Exit code 1 tells this case apart from bad arguments.
    type.GetMethod("Initialize").Invoke(reinforcement, null);
}
catch (TargetInvocationException e)
{
    Console.Error.WriteLine($"Initialize() refused the properties: {e.InnerException.Message}");
    return 1;
}

string Point(int row) => $"({points[row, 0].ToString(CultureInfo.InvariantCulture)}, {points[row, 1].ToString(CultureInfo.InvariantCulture)})";
// -0.0 + 0.0 gives +0.0, so a negative zero component prints as 0.
string Vector(Matrix m) => $"({(m[0, 0] + 0.0).ToString("0.####", CultureInfo.InvariantCulture)}, {(m[1, 0] + 0.0).ToString("0.####", CultureInfo.InvariantCulture)})";

// These are two-row column vectors; Vector below reads x from row 0 and y from row 1.
var force = new Matrix(2, 1);
var shearForce = new Matrix(2, 1);
reinforcement.CalculateForce(force, points, baseAngle);
reinforcement.CalculateShearForce(shearForce, points, baseAngle);
Console.WriteLine($"Slip surface: begin {Point(1)}, end {Point(2)}, intersect {Point(0)}, base angle {baseAngle.ToString(CultureInfo.InvariantCulture)}°");
Console.WriteLine($"Force: {Vector(force)}");
Console.WriteLine($"Shear force: {Vector(shearForce)}");
return 0;
