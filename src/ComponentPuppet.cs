/*
 * Contract for a named receiver that accepts an untyped data object.
 */
using System;

public interface ComponentPuppet
{
    string GetDataName();
    void PutData(System.Object data);
}
