/*
 * Checks the text loaders for M3D and M4D model descriptions. After a version marker, key=value
 * lines fill the name, rotation parameters, transformation, data-item size and light-emitting
 * objects. An M4D file is a marker followed by M3D blocks, each giving one description. Optional
 * keys that are missing leave their parts null. A missing marker, a key without a value, an
 * unknown key, too few numbers or too few Leo fields throw InvalidDataException.
 */
using System.Text;
using M3DToolBox.Abstract.Enums;
using M3DToolBox.Impl;

namespace Program.Tests;

public class M3dTests
{
    /// <summary>
    /// Each Leo line has six semicolon-separated fields: name, shape, whether M3D rotation applies,
    /// then size, position and rotation triples.
    /// </summary>
    private const string Spot = "M3D 1\nName=Spot\nRotatable=True\nAxisParams=0 90 15 0 0 0 -45 45 5\n"
        + "Position=0 0 0.1\nRotation=0 0 30\nSize=0.2 0.2 0.15\n"
        + "Leo=LED1;Rectangle;True;0.1 0.05 0;0 0 -0.075;10 0 0\nLeo=LED2;Line;False;0.3 0.3 0;0 0 0;0 0 0\n";

    [Fact]
    public void M3dDescr_LoadsFromBytes()
    {
        var descr = new M3dDescr();
        descr.LoadFile(Encoding.UTF8.GetBytes(Spot));

        Assert.Equal("Spot", descr.Name);
        Assert.True(descr.RotateParams!.IsRotatable);
        // AxisParams holds nine numbers; index 7, the eighth, is 45.
        Assert.Equal(45, descr.RotateParams.AxisParams[7]);
        Assert.Equal(0.1, descr.Transformation!.Position.Z);
        Assert.Equal(30, descr.Transformation.Rotation.Z);
        Assert.Equal(0.15, descr.DataItem!.Size.Z);
        Assert.Equal(["LED1", "LED2"], descr.DataItem.Leos.Select(x => x.Name));
        var leo = descr.DataItem.Leos[0];
        Assert.Equal((Shape2D.Rectangle, true), (leo.Shape2D, leo.UseRotationInM3D));
        Assert.Equal((0.1, 0.05, -0.075), (leo.Transformation.Size.X, leo.Transformation.Size.Y, leo.Transformation.Position.Z));
        // The third Leo triple, 10 0 0, is the rotation, so it is not zero.
        Assert.False(leo.Transformation.Rotation.IsZero());
    }

    [Fact]
    public void M3dDescr_WithoutOptionalParts_LeavesThemNull()
    {
        var descr = new M3dDescr();
        descr.LoadFile(Encoding.UTF8.GetBytes("M3D 1\nName=Plain\n"));

        Assert.Null(descr.RotateParams);
        Assert.Null(descr.Transformation);
        Assert.Null(descr.DataItem);
    }

    [Fact]
    public void M4dDescr_LoadsOneDescriptionPerDataItem()
    {
        var descr = new M4dDescr();
        // The second block has a Size but no Leo lines, so its data item exists with an empty
        // list.
        descr.LoadFile(Encoding.UTF8.GetBytes("M4D 1\n" + Spot + "M3D 1\nName=Base\nSize=1 1 0.1\n"));

        Assert.Equal(["Spot", "Base"], descr.DataItems.Select(x => x.Name));
        Assert.Equal(2, descr.DataItems.First().DataItem!.Leos.Count);
        Assert.Empty(descr.DataItems.Last().DataItem!.Leos);
    }

    /// <summary>
    /// Rejected inputs: a missing marker, a key without a value, an unknown key, too few axis
    /// numbers, and a Leo line with only four fields.
    /// </summary>
    [Theory]
    [InlineData("Name=Spot")]
    [InlineData("M3D 1\nName")]
    [InlineData("M3D 1\nColour=red")]
    [InlineData("M3D 1\nAxisParams=0 90 15")]
    [InlineData("M3D 1\nLeo=LED1;Rectangle;True;0.1 0.05 0")]
    public void M3dDescr_MalformedBytesThrow(string text) =>
        Assert.Throws<InvalidDataException>(() => new M3dDescr().LoadFile(Encoding.UTF8.GetBytes(text)));

    [Fact]
    public void M4dDescr_WithoutMarkerThrows() =>
        Assert.Throws<InvalidDataException>(() => new M4dDescr().LoadFile(Encoding.UTF8.GetBytes("M3D 1\nName=Spot")));
}
