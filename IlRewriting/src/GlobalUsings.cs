/*
 * Elf.Loader and the Business copy of App.Values name the same roles under other names; these
 * aliases join them to the classes that fill them. Elf.Loader's Variable, ValueBase and
 * VariableBase are IlRewriting's root, stack and reference layers; ConvertibleValue and
 * NativeNumber are App.Values' root and stack layers. Inside App.Values the name Variable still
 * means App.Values.Variable, because a namespace's own types are found before these aliases.
 */
global using ConvertibleValue = App.Values.RuntimeValue;
global using NativeNumber = App.Values.PrimitiveValue;
global using Variable = IlRewriting.RuntimeValue;
global using ValueBase = IlRewriting.NumericValue;
global using VariableBase = IlRewriting.ReferenceValue;
