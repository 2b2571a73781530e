// Stand-in for the PDFjet library: src/InTheZone.cs imports its namespace and uses nothing in it.
namespace PDFjet.NET { }
