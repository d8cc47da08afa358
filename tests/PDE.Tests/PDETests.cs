/*
 * Tests two things: the program in assembly PDE_Piatek, run through its entry point with console
 * output captured, and the complex tridiagonal solver UkladTrojprzekatniowy.rozw3p. The solver
 * takes the super-diagonal A, diagonal B, sub-diagonal C and right-hand side D, and writes the
 * solution into f. The solver tests build D from a chosen answer so f can be checked, and also
 * check the return code and the exception for degenerate systems.
 */
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Reflection;
using PDE;
using Xunit;

namespace PDE.Tests {
    public class PDETests {

        [Fact]
        public void ProgramPrintsRowsWithConstantNormThenOK() {
            var output = new StringWriter();
            var stdout = Console.Out;
            // Console output is global, so the finally block restores it even if the program
            // throws.
            Console.SetOut(output);
            try {
                Assembly.Load("PDE_Piatek").EntryPoint.Invoke(null, new object[] { new string[0] });
            } finally {
                Console.SetOut(stdout);
            }
            // TrimEntries also strips a trailing '\r', so Windows line endings parse the same.
            var lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            // Rows n = 0..1000 plus the closing "OK." line make 1002.
            Assert.Equal(1002, lines.Length);
            Assert.Equal("OK.", lines[1001]);
            double maxX = double.MinValue;
            for (int n = 0; n <= 1000; n++) {
                var cols = lines[n].Split('\t');
                Assert.Equal(n.ToString(CultureInfo.InvariantCulture), cols[0]);
                // Column 2 must equal 1 on every row; column 3 must start near -5 and peak near 5.
                Assert.Equal(1, double.Parse(cols[2], CultureInfo.InvariantCulture), 1e-9);
                double x = double.Parse(cols[3], CultureInfo.InvariantCulture);
                if (n == 0)
                    Assert.Equal(-5, x, 1e-3);
                maxX = Math.Max(maxX, x);
            }
            Assert.Equal(5, maxX, 0.2);
        }

        [Fact]
        public void Rozw3pSolvesKnownSystem() {
            const int N = 5;
            var A = new Complex[] { new(1, 2), new(-1, 0.5), new(0.3, -1), new(2, 1), 0 };
            var B = new Complex[] { new(5, 1), new(4, -2), new(6, 0.5), new(-5, 1), new(4, 3) };
            var C = new Complex[] { 0, new(0.5, 1), new(-2, 1), new(1, -1), new(0, 2) };
            var expected = new Complex[] { new(1, -1), new(2, 0.5), new(-3, 2), new(0.25, 4), new(-1, -2) };
            var D = new Complex[N];
            for (int i = 0; i < N; i++) {
                // C multiplies the previous unknown and A the next one, so C[0] and A[N-1] fall
                // outside the matrix and stay zero. For example, D[0] = B[0]·x0 + A[0]·x1.
                D[i] = B[i] * expected[i];
                if (i > 0) D[i] += C[i] * expected[i - 1];
                if (i < N - 1) D[i] += A[i] * expected[i + 1];
            }
            var f = new Complex[N];

            // A return of 0 means a solution was written to f.
            Assert.Equal(0, UkladTrojprzekatniowy.rozw3p(N, A, B, C, D, f));
            for (int i = 0; i < N; i++)
                Assert.True((f[i] - expected[i]).Magnitude < 1e-12, $"f[{i}] = {f[i]}, oczekiwano {expected[i]}");
        }

        [Fact]
        public void Rozw3pHomogeneousAndSingularSystems() {
            var ones = new Complex[] { 1, 1, 1 };
            var f = new Complex[] { 7, 8, 9 };
            // When D is all zero, the call returns 1 and leaves f unchanged.
            Assert.Equal(1, UkladTrojprzekatniowy.rozw3p(3, new Complex[3], ones, new Complex[3], new Complex[3], f));
            Assert.Equal(new Complex[] { 7, 8, 9 }, f);

            // Rows 1 and 2 both read x1 + x2 = 1, so the matrix is singular and the call throws a
            // plain Exception.
            var e = Assert.Throws<Exception>(() => UkladTrojprzekatniowy.rozw3p(3,
                new Complex[] { 0, 1, 0 }, ones, new Complex[] { 0, 0, 1 }, ones, new Complex[3]));
            Assert.Equal("Uklad sprzeczny", e.Message);
        }
    }
}
