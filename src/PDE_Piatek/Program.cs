/*
 * Evolves a normalized Gaussian wave packet in a quadratic potential on a uniform grid. Each step
 * builds a tridiagonal system from the current psi, and rozw3p writes the new psi in place. The
 * step number, time, norm and mean position of each state are printed as tab-separated rows.
 */
using System;
using System.Numerics;
using System.Globalization;
using PDE;

namespace PDE_Piatek
{
    class Program
    {
        private const int Nx = 1001;
        private const double xmin = -10, xmax = 10, dx = 0.02;

        private const int Nt = 1000;
        private const double dt = 0.01;

        private const double h = 1, m = 1; // Planck's constant and mass of the particle

        /// <summary>
        /// i=0 gives -10 and i=1000 gives 10.
        /// </summary>
        private static double x(int i) {
            return xmin + i * dx;
        }

        private static double t(int k) {
            return k * dt;
        }

        /// <summary>
        /// Peaks at x0=-5 with value 1; k0=0 adds no phase.
        /// </summary>
        private static Complex gauss(double x) {
            double x0 = -5;
            double k0 = 0;
            double u = (x - x0)/2;
            return Complex.Exp( -u*u + Complex.ImaginaryOne *k0*x );
        }

        /// <summary>
        /// Equals 0.5i/h, the neighbour coupling coefficient.
        /// </summary>
        static readonly Complex S2 = -0.5 / (Complex.ImaginaryOne * h);
        private static Complex V(double x){
            double k = 1;
            return k*x*x;
        }

        private static Complex S0(double x){
            return V(x)/(Complex.ImaginaryOne * h);
        }

        static readonly IFormatProvider formatProvider = CultureInfo.InvariantCulture;

        static void Main(string[] args) {
            Complex[] a = new Complex[Nx], // matrix diag
                      b = new Complex[Nx], // matrix diag
                      c = new Complex[Nx], // matrix diag
                      d = new Complex[Nx], // right expression
                      psi = new Complex[Nx]; // gaussian >> solution

            // Dividing psi by sqrt(dx*sum|psi|^2) makes dx*sum|psi|^2 equal 1.
            double p = 0;
            for(int i=0; i<Nx; i++) {
                psi[i] = gauss( x(i) );
                p += psi[i].Norm();
            }

            p *= dx;
            p = Math.Sqrt(p);

            for(int i=0; i<Nx; i++){
                psi[i] /= p;
            }

            // n=0 skips the step, so the first row shows the initial state.
            for(int n =0; n<=Nt; n++) {
                if(n>0){
                    for(int i=0; i<Nx; i++){
                        a[i]=-S2/dx;
                        b[i]=4+2*S2/dx - dx*S0( x(i) );
                        c[i]=-S2/dx;

                        d[i]=psi[i]*(4 - 2*S2/dx + dx*S0( x(i) ));
                        // Nt equals Nx-1, so only the last point lacks psi[i+1] and only the first
                        // lacks psi[i-1].
                        if(i<Nt)
                            d[i] += psi[i+1]*S2/dx;
                        if(i>0)
                            d[i] += psi[i-1]*S2/dx;
                    }
                    // Zeroing the unused corners satisfies rozw3p's check that A[N-1] and C[0] are
                    // zero.
                    a[Nt] = 0;
                    c[0] = 0;

                    try{
                        // A zero pivot throws, and the program exits with code 1.
                        UkladTrojprzekatniowy.rozw3p(Nx, a, b, c, d, psi);
                    } catch(Exception e) {
                        Console.Error.WriteLine("Wywaliło się: " + e.Message);
                        Environment.Exit(1);
                    }
                }
                
                // Compute norm <P> and average value <x> of the wavefunction
                p=0;   // norm
                double meanX = 0; // <x>
                double density = 0; // |psi(x)|^2
                for(int i=0; i<Nx; i++) {
                    density = psi[i].Norm();
                    p += density;
                    meanX += x(i) * density;
                }

                // Scaling by dx turns the sums into integrals.
                p *= dx;
                meanX *= dx;

                // Invariant culture keeps a dot as decimal separator.
                Console.WriteLine(n.ToString(formatProvider) + "\t" + t(n).ToString(formatProvider) 
                    + "\t" + p.ToString(formatProvider) + "\t" + meanX.ToString(formatProvider) );
            }

            Console.WriteLine( "\n\nOK.\n\n" );
        }
    }
}
