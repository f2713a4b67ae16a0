/*
 * Prints args[0] rounded to args[1] decimals, then the result of running args[2] with the
 * remaining arguments.
 */
#:project ../src/base
#:property ImplicitUsings=disable
using JALBETRA.Base;

System.Console.WriteLine(Convert.ToString(Convert.ToDouble(args[0]), int.Parse(args[1])));
System.Console.WriteLine(new Process().Start(args[2], ".", string.Join(" ", args[3..])));
