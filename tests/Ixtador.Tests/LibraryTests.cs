using Ixtador;
using Ixtador.Slope.Reinforcement;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// The stand-in keeps one analysis step's state, which the tests share.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixtador.Tests
{
    public class LibraryTests : IDisposable
    {
        private static readonly DataParamType X = DataParamType.eXCoord, Y = DataParamType.eYCoord, Node = DataParamType.eCommonNodeNum;

        public LibraryTests()
        {
            // This leaves no current point, which ResultContextTypeAndId relies on when it first
            // expects Undefined.
            Testing.Initialize();
        }

        public void Dispose()
        {
            Testing.Cleanup();
            Environment.SetEnvironmentVariable("IXTADOR_DOCUMENT", null);
        }

        [Fact]
        public void MatrixArithmetic()
        {
            var a = new Matrix(new double[,] { { 1, 2 }, { 3, 4 } });
            var b = new Matrix(new double[,] { { 0, 1 }, { 1, 0 } });
            var result = new Matrix();

            // Multiplying by b swaps a's columns: [[1,2],[3,4]] becomes [[2,1],[4,3]].
            Matrix.Multiply(result, a, b);
            Assert.True(result.Equals(new double[,] { { 2, 1 }, { 4, 3 } }));
            Matrix.Add(result, a, b);
            Assert.True(result.Equals(new double[,] { { 1, 3 }, { 4, 4 } }));
            // The scalar 1 is subtracted from every element.
            Matrix.Subtract(result, a, 1);
            Assert.True(result.Equals(new double[,] { { 0, 1 }, { 2, 3 } }));
            Matrix.Multiply(result, a, 2);
            Assert.True(result.Equals(new double[,] { { 2, 4 }, { 6, 8 } }));
            // The result is a × b × 2 + b: [[4,2],[8,6]] plus [[0,1],[1,0]] gives [[4,3],[9,6]].
            // The value result held before is overwritten.
            Matrix.SumMultiply(result, a, b, 2, b);
            Assert.True(result.Equals(new double[,] { { 4, 3 }, { 9, 6 } }));
            // This is the outer product of a 2x1 column and a 1x3 row, which gives a 2x3 matrix.
            Matrix.TensorCross(result, new Matrix(new double[,] { { 1 }, { 2 } }), new Matrix(new double[,] { { 3, 4, 5 } }));
            Assert.True(result.Equals(new double[,] { { 3, 4, 5 }, { 6, 8, 10 } }));
            Assert.True(Matrix.Transpose(a).Equals(new double[,] { { 1, 3 }, { 2, 4 } }));
            // Dot sums the products of matching elements: 1 + 4 + 9 + 16 = 30.
            Assert.Equal(1 + 4 + 9 + 16, Matrix.Dot(a, a));
            Assert.True(Matrix.Zero(2, 3).Equals(new double[2, 3]));

            Matrix clone = a.Clone();
            // == compares the values, not the references.
            Assert.True(clone == a);
            Assert.True(clone.Equals((object)a));
            Assert.Equal(a.GetHashCode(), clone.GetHashCode());
            clone[0, 0] = 9;
            // Writing to the clone must leave a unchanged, so Clone copies the storage.
            Assert.True(clone != a);
            Assert.Equal(1, a[0, 0]);
        }

        [Fact]
        public void MatrixOverRawMemory()
        {
            var owner = new Matrix(new double[,] { { 1, 2, 3 } });
            // The view shares owner's storage and takes its 1x3 shape from it.
            var view = new Matrix(owner.Data());
            Assert.Equal(1, view.Rows);
            Assert.Equal(3, view.Columns);
            view[0, 1] = 7;
            // A write through the view shows up in owner.
            Assert.Equal(7, owner[0, 1]);

            var wrapper = new Matrix();
            wrapper.Wrap(owner.Data());
            Assert.True(wrapper.Equals(owner));

            var table = new DataTable(Node, new[] { Node, X }, new double[,] { { 1, 0.5 }, { 2, 1.5 } });
            // The raw table comes back with its rows in order and its columns in the order they
            // were given.
            Assert.True(new Matrix(table.RawAddress()).Equals(new double[,] { { 1, 0.5 }, { 2, 1.5 } }));
        }

        [Fact]
        public void DataTablesByIdAndLoad()
        {
            // Node is the key column, even though it is the second of the three columns.
            var table = new DataTable(Node, new[] { X, Node, Y }, new double[,] { { 0.5, 10, 4 }, { 1.5, 20, 5 } });
            // Get finds the row by its key value, 20, and not by its row index.
            Assert.Equal(1.5, table.Get(20, X));
            Assert.Equal(4, table.Get(10, Y));

            Testing.AssociateTable(TableType.eNodeTable, table);
            // Load finds only a table associated with this table type.
            Assert.Equal(5, DataTable.Load("analysis", TableType.eNodeTable, 1).Get(20, Y));
            // No Gauss table was associated, so Load throws.
            Assert.Throws<KeyNotFoundException>(() => DataTable.Load("analysis", TableType.eGaussTable, 1));
            // A key that is in no row throws rather than returning a default.
            Assert.Throws<KeyNotFoundException>(() => table.Get(30, X));
            // The host's server is created through reflection, which wraps what its constructor throws.
            var refused = Assert.Throws<System.Reflection.TargetInvocationException>(() => new DataTable(DataParamType.eZCoord, new[] { X, Y }, new double[1, 2]));
            Assert.IsType<ArgumentException>(refused.InnerException);
        }

        [Fact]
        public void MeshNodalValues()
        {
            // The element-number column serves as the value being interpolated.
            var table = new DataTable(Node, new[] { Node, X, Y, DataParamType.eZCoord, DataParamType.eCommonElemNum },
                new double[,] { { 1, 0, 0, 0, 10 }, { 2, 2, 0, 0, 20 }, { 3, 0, 0, 2, 40 } });
            // (2, 0) lies exactly on node 2, so its value, 20, is returned without any weighting.
            // Node 3 at (0, 0, 2) does not count here, because only x and y are compared.
            Assert.Equal(20, Mesh.ComputeNodalValueAtXY(table, 2, 0, DataParamType.eCommonElemNum));
            // Halfway between nodes 1 and 2, with node 3 under node 1 in the plane.
            Assert.Equal((10 + 20 + 40) / 3.0, Mesh.ComputeNodalValueAtXY(table, 1, 0, DataParamType.eCommonElemNum), 9);
            // At (1, 0, 0): nodes 1 and 2 at distance 1, node 3 at sqrt(5).
            Assert.Equal((10 + 20 + 40 / 5.0) / (2 + 1 / 5.0), Mesh.ComputeNodalValueAtXYZ(table, 1, 0, 0, DataParamType.eCommonElemNum), 9);
        }

        [Fact]
        public void DocumentValuesTreesAndFunctions()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<Document><Item Name=\"[Units]\" Value=\"Metric\"/>" +
                "<Item Name=\"Layers\" Value=\"2\"><Item Name=\"Depth\" Value=\"1.5\"/><Item Name=\"Kind\" Value=\"Gauss\"/></Item>" +
                "<Item Name=\"Curve\"><Item Value=\"0 1\"/><Item Value=\"2 5\"/></Item></Document>");
            // Document reads its file through this variable, and Dispose clears it.
            Environment.SetEnvironmentVariable("IXTADOR_DOCUMENT", path);

            Assert.Equal("Metric", Document.Get("[Units]"));
            // A name that is not in the document gives an empty string, not null.
            Assert.Equal("", Document.Get("Missing"));

            IOC layers = Document.GetOC("Layers");
            // The item's text "2" is converted to the requested type.
            Assert.Equal(2, layers.GetValue<int>());
            // A string index picks the first child with that name.
            Assert.Equal(1.5, layers["Depth"].GetValue<double>());
            // Index 1 is the Kind child, and its text "Gauss" is parsed by name into the enum.
            Assert.Equal(ResultType.Gauss, layers[1].GetValue<ResultType>());
            Assert.Null(layers["None"]);
            // The object type is refused, because it names no conversion.
            Assert.Throws<ArgumentException>(() => layers.GetValue(typeof(object)));
            // Add returns the new child's index, which is 2 after the two children read from the
            // file.
            Assert.Equal(2, layers.Add("Width", 3.25));
            Assert.Equal(3.25, layers["Width"].GetValue<double>());
            Assert.Null(Document.GetOC("Missing"));

            // The curve's points are (0, 1) and (2, 5).
            IFn2D curve = Document.GetFunction2D("Curve");
            // x = 1 lies halfway between the points, so the value is halfway too: 3.
            Assert.Equal(3, curve.Calculate(1));
            // Outside the points the value is held at the nearest end, 1 below and 5 above.
            Assert.Equal(1, curve.Calculate(-4));
            Assert.Equal(5, curve.Calculate(9));
            File.Delete(path);
        }

        [Fact]
        public void ContextsReadAndWriteThisStep()
        {
            Testing.AssociateTable(TableType.eGaussTable, new DataTable(DataParamType.eCommonGaussPointNum,
                new[] { DataParamType.eCommonGaussPointNum, X }, new double[,] { { 7, 1.5 }, { 8, 2.5 } }));
            var deep = new DeepContext();
            // This makes Gauss point 8 the current point.
            Testing.SetFunctionInstance(deep, TableType.eGaussTable, 8);
            // The write goes to this step's values and leaves the table unchanged.
            deep.SetParam(X, 4);
            Assert.Equal(4, deep.GetParam(X));
            // The previous step's value still comes from the table: 2.5 for point 8.
            Assert.Equal(2.5, deep.GetPrevStepParam(X));

            var shallow = new ShallowContext();
            // Both contexts read the one shared current point, so the shallow context sees the 4
            // written through deep.
            Assert.Equal(4, shallow.GetParam(X));
            deep.SetID((uint)TableType.eGaussTable, 7);
            // Point 7 has no value written in this step, so its table value, 1.5, is returned.
            Assert.Equal(1.5, shallow.GetParam(X));
            shallow.SetParam(X, 6);
            // A value the shallow context writes is read back through deep, because both use the
            // same step values.
            Assert.Equal(6, deep.GetParam(X));
        }

        [Fact]
        public void ResultContextTypeAndId()
        {
            // The constructor reset left no current point.
            Assert.Equal(ResultType.Undefined, ResultContext.Type());
            Testing.AssociateTable(TableType.eNodeTable, new DataTable(Node, new[] { Node }, new double[,] { { 12 } }));
            Testing.SetFunctionInstance(new DeepContext(), TableType.eNodeTable, 12);
            Assert.Equal(ResultType.Nodes, ResultContext.Type());
            // ID returns the id given to SetID.
            Assert.Equal(12u, ResultContext.ID());
        }

        /// <summary>
        /// The factored capacity is 60 / 1.5 = 40. Force orientation 0 keeps the force along the
        /// reinforcement, and face anchorage removes the front pullout limit.
        /// </summary>
        private static GeosyntheticCalculatedProperties Calculated() => new GeosyntheticCalculatedProperties
        {
            foSDependent = false, integrationOption = IntegrationOption.Average, faceAnchorage = true,
            tensileCapacity = 60, tensileCapacityReductionFactor = 1.5, pulloutReductionFactor = 1,
            forceOrientation = 0, surfaceAreaFactor = 2, interfaceShearAngle = 30, interfaceAdhesion = 0,
        };

        /// <summary>
        /// Force orientation 1 turns the force to the base angle. Without face anchorage, both
        /// pullout lengths limit the force.
        /// </summary>
        private static GeosyntheticPulloutResistanceProperties Pullout() => new GeosyntheticPulloutResistanceProperties
        {
            foSDependent = false, integrationOption = IntegrationOption.Point, faceAnchorage = false,
            tensileCapacity = 60, tensileCapacityReductionFactor = 1.5, pulloutReductionFactor = 2,
            forceOrientation = 1, bondPullOutResistance = 10,
        };

        /// <summary>
        /// The intersection is at x = 4, between the begin point at 0 and the end point at 10,
        /// which leaves 4 m in front and 6 m beyond.
        /// </summary>
        private static readonly double[,] Points = { { 4, 0 }, { 0, 0 }, { 10, 0 } };

        [Fact]
        public void GeosyntheticForces()
        {
            var geosynthetic = new Geosynthetic();
            var force = new Matrix(2, 1);
            var shear = new Matrix(2, 1);
            geosynthetic.SetProperties(Calculated());
            geosynthetic.CalculateForce(force, new Matrix(Points), 30);
            // The reinforcement is horizontal and the orientation is 0, so theta = alpha = 0 and
            // all 40 lie along x.
            Assert.Equal(40, force[0, 0], 9);
            Assert.Equal(0, force[1, 0], 9);
            geosynthetic.CalculateShearForce(shear, new Matrix(Points), 30);
            // Theta equals alpha, so the part across the reinforcement is 40 * sin 0 = 0.
            Assert.Equal(0, shear[1, 0], 9);

            // Without face anchorage the 4 m in front of the slip surface limit it: 10 * 4 / 2.
            geosynthetic.SetProperties(Pullout());
            geosynthetic.CalculateForce(force, new Matrix(Points), 30);
            // The limit is min(40, 10 * 6 / 2, 10 * 4 / 2) = 20, applied at 30 degrees, which is
            // pi / 6.
            Assert.Equal(20 * Math.Cos(Math.PI / 6), force[0, 0], 9);
            Assert.Equal(20 * Math.Sin(Math.PI / 6), force[1, 0], 9);
            geosynthetic.CalculateShearForce(shear, new Matrix(Points), 30);
            Assert.Equal(0, shear[0, 0], 9);
            // The part across the reinforcement is 20 * sin(pi / 6 - 0) = 10. With alpha = 0 it
            // lies entirely along y.
            Assert.Equal(10, shear[1, 0], 9);
        }

        [Fact]
        public void AttributesAndPlasticStates()
        {
            var label = (LabelAttribute)Attribute.GetCustomAttribute(typeof(IntegrationOption).GetField("Average"), typeof(LabelAttribute));
            Assert.Equal("Distributed", label.Label);
            Assert.Equal(new object[] { 1, 2 }, new ValidValues(1, 2).ValidList());
            Assert.Equal(3, new StateParametersAttribute(3).Count);

            var states = new PlasticStateSet(PlasticState.Shear, PlasticState.Tension);
            // 6 is the combined value of the Shear and Tension flags.
            Assert.Equal(6, states.ToInt());
            // A combined index is true only when every flag in it is set.
            Assert.True(states[PlasticState.Shear | PlasticState.Tension]);
            Assert.False(states[PlasticState.Shear | PlasticState.Failed]);
            states[PlasticState.Shear] = false;
            Assert.Equal((int)PlasticState.Tension, states.ToInt());
            // None names no flags, so it reads as true for any set.
            Assert.True(states[PlasticState.None]);
        }

        [Fact]
        public void GeosyntheticValidationRefusesUnsetAndOutOfRangeFields()
        {
            var geosynthetic = new Geosynthetic();
            var unsetCalculated = Calculated();
            unsetCalculated.interfaceAdhesion = null;
            var badShearAngle = Calculated();
            badShearAngle.interfaceShearAngle = 0;
            var badOrientation = Calculated();
            badOrientation.forceOrientation = 1.5;
            var unsetBond = Pullout();
            unsetBond.bondPullOutResistance = null;
            var badReduction = Pullout();
            badReduction.pulloutReductionFactor = 0;
            var badTensileReduction = Pullout();
            badTensileReduction.tensileCapacityReductionFactor = -1;

            // xUnit's Assert.Throws requires the exact type, so SetProperties must throw
            // System.Exception itself and not a subclass.
            foreach (var props in new[] { unsetCalculated, badShearAngle, badOrientation })
                Assert.Throws<Exception>(() => geosynthetic.SetProperties(props));
            foreach (var props in new[] { unsetBond, badReduction, badTensileReduction })
                Assert.Throws<Exception>(() => geosynthetic.SetProperties(props));
            // Every SetProperties call above failed, so this Geosynthetic never got properties,
            // and the test expects a NullReferenceException.
            Assert.Throws<NullReferenceException>(() => geosynthetic.CalculateForce(new Matrix(2, 1), new Matrix(Points), 0));
        }

        [Fact]
        public void MismatchedMatrixSizesThrow()
        {
            var result = new Matrix();
            // The inner sizes do not match: 3 columns against 2 rows.
            Assert.Throws<ArgumentException>(() => Matrix.Multiply(result, new Matrix(2, 3), new Matrix(2, 3)));
            Assert.Throws<ArgumentException>(() => Matrix.Add(result, new Matrix(2, 3), new Matrix(3, 2)));
            // Both matrices hold two elements, but their shapes differ, and Dot refuses them for
            // that.
            Assert.Throws<ArgumentException>(() => Matrix.Dot(new Matrix(1, 2), new Matrix(2, 1)));
            var geosynthetic = new Geosynthetic();
            geosynthetic.SetProperties(Calculated());
            // The points must be 3x2, so a 2x2 matrix is refused before any force is computed.
            Assert.Throws<ArgumentException>(() => geosynthetic.CalculateForce(new Matrix(2, 1), new Matrix(2, 2), 0));
        }
    }
}
