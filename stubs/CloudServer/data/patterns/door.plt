PPP00000001,NAME stand-in sample pattern (cloud API stand-in data, for tests and local runs)
PP1P1)
PP2 0,0
1100,0
1100,700
0,700
0,0
PP2
