using System;
using System.Numerics;

namespace PDE {
    public class UkladTrojprzekatniowy {

// krok 1
        public static int rozw3p(int N, Complex[] A, Complex[] B, Complex[] C, Complex[] D, Complex[] f) {
            bool warOK = A[N-1].Norm()==0 && C[0].Norm()==0;
            if(!warOK)
                Console.Error.WriteLine("*** Uwaga! Wartosci przekatnej A lub C poza zakresem sa niezerowe!");
            var a = new Complex[N];
            var b = new Complex[N];
        
// krok 2
            double suma=0;
            for( int i=0; i<N; i++ ) {
                suma += D[i].Norm();
            }
            // An all-zero right side returns 1 without writing f, so f keeps its previous
            // contents.
            if(suma==0) {
                Console.Error.WriteLine("*** Ostrzezenie: Rownanie jednorodne => Rozwiazanie trywialne");
                return 1;
            }

            a[N-1] = -C[N-1]/B[N-1];
            b[N-1] =  D[N-1]/B[N-1];
            // Each pass writes a[i-1] and b[i-1], so after the loop entries 0..N-1 are filled.
            for( int i=N-1; i>0; i-- ) {     // 'i' od N-1 w dol
                Complex wspDz = (A[i]*a[i]+B[i]);
// krok 3       -- W tym miejscu 'i' zawsze < N, wystepuje to w istotnym przypadku,
//              -- kiedy element przekatny wspDz wynosi 0.
                if(wspDz==0) {
                    Console.Error.WriteLine("*** Dzielenie przez zero => Uklad sprzeczny");
                    throw new Exception("Uklad sprzeczny");
                }
// krok 4
                a[i-1] = -     C[i]              / wspDz;
                b[i-1] = (D[i]-A[i]*b[i])        / wspDz;
            }
// krok 5
//      wykonanie jawne jest nieco uciazliwe ze wzgledu na szczegoly w przekazywaniu
//      wartosci do programu glownego. Po wyjsciu z procedury mamy
//      a[0] = -C[0]/B[0];   --- ale C[0]=0 => a[0]=0
//      b[0] =  D[0]/B[0];

            f[0] =  (D[0]-A[0]*b[0])        / (A[0]*a[0]+B[0]);
            for( int i=0; i<N-1; i++ ) {    // 'i' od 0 w gore
                f[i+1] = a[i]*f[i]+b[i];
            }
            return 0;
        } 
    }
}
